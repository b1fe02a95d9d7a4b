<%@ Page Language="C#" MasterPageFile="~/default.master" AutoEventWireup="true" CodeBehind="contactus.aspx.cs" Inherits="ShopzillaAPI.contactus" Title="Contact Us" %>
<asp:Content ContentPlaceHolderID="Body" runat="server">
    <h2>Contact Us</h2>
    <asp:Label ID="SentMailLabel" runat="server" Font-Bold="true" />
    <asp:Panel ID="ContactFormPanel" runat="server">
        First name: <asp:TextBox ID="FirstNameTextBox" runat="server" /><br />
        Last name: <asp:TextBox ID="LastNameTextBox" runat="server" /><br />
        Email: <asp:TextBox ID="EmailTextBox" runat="server" /><br />
        Phone: <asp:TextBox ID="PhoneTextBox" runat="server" /><br />
        Subject: <asp:TextBox ID="SubjectText" runat="server" /><br />
        Remarks: <asp:TextBox ID="RemarksTextBox" runat="server" TextMode="MultiLine" Rows="5" /><br />
        <asp:ImageButton ID="ContactFormButton" runat="server" ImageUrl="~/images/send.gif" AlternateText="Send" OnClick="ContactFormButton_Click" />
    </asp:Panel>
</asp:Content>
