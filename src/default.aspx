<%@ Page Language="C#" MasterPageFile="~/default.master" AutoEventWireup="true" CodeBehind="_default.aspx.cs" Inherits="ShopzillaAPI._default1" %>
<%@ Register Src="~/Modules/Brands/brands.ascx" TagName="brands" TagPrefix="uc" %>
<asp:Content ContentPlaceHolderID="Body" runat="server">
    <asp:Panel ID="SubCategoriesHeaderPanel" runat="server"><asp:Label ID="CategoriesLabel" runat="server" Text="Categories" Font-Bold="true" /></asp:Panel>
    <asp:Panel ID="SubCategoriesPanel" runat="server"><asp:PlaceHolder ID="CategoriesPlaceHolder" runat="server" /></asp:Panel>
    <uc:brands ID="Brands1" runat="server" />
</asp:Content>
