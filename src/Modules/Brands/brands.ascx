<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="brands.ascx.cs" Inherits="ShopzillaAPI.Modules.Brands.brands" %>
<div class="brands">
    <asp:ImageButton ID="PreviousButton" runat="server" ImageUrl="~/images/previous.gif" AlternateText="Previous" OnClick="PreviousButton_Click" />
    <asp:ImageButton ID="BrandImage1" runat="server" />
    <asp:ImageButton ID="BrandImage2" runat="server" />
    <asp:ImageButton ID="BrandImage3" runat="server" />
    <asp:ImageButton ID="BrandImage4" runat="server" />
    <asp:ImageButton ID="BrandImage5" runat="server" />
    <asp:ImageButton ID="BrandImage6" runat="server" />
    <asp:ImageButton ID="BrandImage7" runat="server" />
    <asp:ImageButton ID="BrandImage8" runat="server" />
    <asp:ImageButton ID="BrandImage9" runat="server" />
    <asp:ImageButton ID="BrandImage10" runat="server" />
    <asp:ImageButton ID="NextButton" runat="server" ImageUrl="~/images/next.gif" AlternateText="Next" OnClick="NextButton_Click" />
</div>
