<%@ Page Language="C#" MasterPageFile="~/default.master" AutoEventWireup="true" CodeBehind="aboutus.aspx.cs" Inherits="ShopzillaAPI.aboutus" Title="About Us" %>
<asp:Content ContentPlaceHolderID="Body" runat="server">
    <h2>About Us</h2>
    <p>We compare the prices of many online stores so that you find the best offer.</p>
</asp:Content>
