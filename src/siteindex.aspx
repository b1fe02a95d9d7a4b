<%@ Page Language="C#" MasterPageFile="~/default.master" AutoEventWireup="true" CodeBehind="siteindex.aspx.cs" Inherits="ShopzillaAPI.siteindex" %>
<asp:Content ContentPlaceHolderID="Filters" runat="server">
    <asp:Panel ID="TopCategoriesHeaderPanel" runat="server"><strong>Top Categories</strong></asp:Panel>
    <asp:Panel ID="TopCategoriesPabel" runat="server"><asp:PlaceHolder ID="MainCategoriesPlaceHolder" runat="server" /></asp:Panel>
</asp:Content>
<asp:Content ContentPlaceHolderID="Body" runat="server">
    <asp:Panel ID="SubCategoriesHeaderPanel" runat="server"><asp:Label ID="SubCategoriesLabel" runat="server" Font-Bold="true" /></asp:Panel>
    <asp:Panel ID="SubCategoriesPanel" runat="server"><asp:PlaceHolder ID="SubCategoriesPlaceHolder" runat="server" /></asp:Panel>
</asp:Content>
