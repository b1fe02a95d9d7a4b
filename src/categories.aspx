<%@ Page Language="C#" MasterPageFile="~/default.master" AutoEventWireup="true" CodeBehind="categories.aspx.cs" Inherits="ShopzillaAPI.categories" Title="Categories" %>
<asp:Content ContentPlaceHolderID="Body" runat="server">
    <h2>Categories</h2>
    <p>Browse the top categories and their subcategories from the <a href="siteindex.aspx">category index</a>.</p>
</asp:Content>
