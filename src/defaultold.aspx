<%@ Page Language="C#" MasterPageFile="~/default.master" AutoEventWireup="true" CodeBehind="defaultOld.aspx.cs" Inherits="ShopzillaAPI._default2" %>
<asp:Content ContentPlaceHolderID="Body" runat="server">
    <asp:PlaceHolder ID="DefaultPagePlaceHolder" runat="server" />
</asp:Content>
