<%@ Page Language="C#" MasterPageFile="~/default.master" AutoEventWireup="true" CodeBehind="Login.aspx.cs" Inherits="ShopzillaAPI.Login" Title="Login" %>
<asp:Content ContentPlaceHolderID="Body" runat="server">
    <h2>Admin login</h2>
    Name: <asp:TextBox ID="LoginNameTextBox" runat="server" /><br />
    Password: <asp:TextBox ID="PasswordTextBox" runat="server" TextMode="Password" /><br />
    <asp:Button ID="LoginButton" runat="server" Text="Login" OnClick="LoginButton_Click" />
    <asp:Label ID="ErroPasswordLabel" runat="server" ForeColor="Red" />
</asp:Content>
