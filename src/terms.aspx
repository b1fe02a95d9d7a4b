<%@ Page Language="C#" MasterPageFile="~/default.master" AutoEventWireup="true" CodeBehind="terms.aspx.cs" Inherits="ShopzillaAPI.terms" Title="Terms of Use" %>
<asp:Content ContentPlaceHolderID="Body" runat="server">
    <h2>Terms of Use</h2>
    <p>Prices and offers come from the stores and may change; check them at the store before you buy.</p>
</asp:Content>
