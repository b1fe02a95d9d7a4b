<%@ Page Language="C#" MasterPageFile="~/default.master" AutoEventWireup="true" CodeBehind="admin.aspx.cs" Inherits="ShopzillaAPI.admin" Title="Admin" %>
<asp:Content ContentPlaceHolderID="Filters" runat="server">
    <asp:LinkButton ID="MenuLinkButton" runat="server" Text="Menu" OnClick="MenuLinkButton_Click" /><br />
    <asp:LinkButton ID="MetaTagButton" runat="server" Text="Meta Tags" OnClick="MetaTagButton_Click" /><br />
    <asp:LinkButton ID="ThemeButton" runat="server" Text="Theme" OnClick="ThemeButton_Click" /><br />
    <asp:LinkButton ID="MailButton" runat="server" Text="Mail" OnClick="MailButton_Click" /><br />
    <asp:LinkButton ID="FrontPageButton" runat="server" Text="Front Page" OnClick="FrontPageButton_Click" /><br />
    <asp:LinkButton ID="GoogleButton" runat="server" Text="Google" OnClick="GoogleButton_Click" /><br />
    <asp:LinkButton ID="PasswordButton" runat="server" Text="Password" OnClick="PasswordButton_Click" /><br />
    <asp:LinkButton ID="LogoutButton" runat="server" Text="Logout" OnClick="LogoutButton_Click" />
</asp:Content>
<asp:Content ContentPlaceHolderID="Body" runat="server">
    <asp:MultiView ID="AdminMultiView" runat="server">
        <asp:View ID="MenuView" runat="server">
            Entry: <asp:DropDownList ID="NameDropDownList" runat="server" AutoPostBack="true" OnSelectedIndexChanged="NameDropDownList_SelectedIndexChanged" />
            <asp:DropDownList ID="TopURLDropDownList" runat="server" /><br />
            New entry under it: <asp:TextBox ID="CategotyTextBox" runat="server" /> URL: <asp:TextBox ID="UrlTextBox" runat="server" />
            <asp:Button ID="CreateButton" runat="server" Text="Create" OnClick="CreateButton_Click" />
            <asp:Button ID="DeleteButton" runat="server" Text="Delete" OnClick="DeleteButton_Click" /><br />
            Sub-entry: <asp:DropDownList ID="SubCatDropDownList" runat="server" AutoPostBack="true" OnSelectedIndexChanged="SubCatDropDownList_SelectedIndexChanged" />
            <asp:DropDownList ID="SubURLDropDownList" runat="server" />
            <asp:Button ID="UPButton" runat="server" Text="Up" OnClick="UPButton_Click" />
            <asp:Button ID="DownButton" runat="server" Text="Down" OnClick="DownButton_Click" /><br />
            Menu type: <asp:Label ID="MenuTypeLabel" runat="server" />
            <asp:DropDownList ID="MenuTypeDropDownList" runat="server">
                <asp:ListItem Text="blue" Value="blue" />
                <asp:ListItem Text="green" Value="green" />
            </asp:DropDownList>
            <asp:Button ID="MenuTypeSetButton" runat="server" Text="Set" OnClick="MenuTypeSetButton_Click" />
        </asp:View>
        <asp:View ID="MetaTagView" runat="server">
            TitleDefaultBox: <asp:TextBox ID="TitleDefaultBox" runat="server" /><br />
            KeywordDefaultBox: <asp:TextBox ID="KeywordDefaultBox" runat="server" /><br />
            DescDefaultBox: <asp:TextBox ID="DescDefaultBox" runat="server" /><br />
            TitleProdcutsBox: <asp:TextBox ID="TitleProdcutsBox" runat="server" /><br />
            KeywordProductsBox: <asp:TextBox ID="KeywordProductsBox" runat="server" /><br />
            DescProductsBox: <asp:TextBox ID="DescProductsBox" runat="server" /><br />
            TitleOffersBox: <asp:TextBox ID="TitleOffersBox" runat="server" /><br />
            KeywordOffersBox: <asp:TextBox ID="KeywordOffersBox" runat="server" /><br />
            DescOffersBox: <asp:TextBox ID="DescOffersBox" runat="server" /><br />
            <asp:Button ID="SubmitTagButton" runat="server" Text="Save" OnClick="SubmitTagButton_Click" />
        </asp:View>
        <asp:View ID="ThemeView" runat="server">
            PageBackTextBox: <asp:TextBox ID="PageBackTextBox" runat="server" /><br />
            FiltersHeaderTextBox: <asp:TextBox ID="FiltersHeaderTextBox" runat="server" /><br />
            FiltersBodyTextBox: <asp:TextBox ID="FiltersBodyTextBox" runat="server" /><br />
            ProductsHeaderTextBox: <asp:TextBox ID="ProductsHeaderTextBox" runat="server" /><br />
            ProductsBodyTextBox: <asp:TextBox ID="ProductsBodyTextBox" runat="server" /><br />
            TopCatHeaderTextBox: <asp:TextBox ID="TopCatHeaderTextBox" runat="server" /><br />
            TopCatBodyTextBox: <asp:TextBox ID="TopCatBodyTextBox" runat="server" /><br />
            SubCatHeaderTextBox: <asp:TextBox ID="SubCatHeaderTextBox" runat="server" /><br />
            SubCatBodyTextBox: <asp:TextBox ID="SubCatBodyTextBox" runat="server" /><br />
            <asp:Button ID="ThemeSubmitButton" runat="server" Text="Save" OnClick="ThemeSubmitButton_Click" />
        </asp:View>
        <asp:View ID="MailView" runat="server">
            MailServerTextBox: <asp:TextBox ID="MailServerTextBox" runat="server" /><br />
            FromTextBox: <asp:TextBox ID="FromTextBox" runat="server" /><br />
            ToTextBox: <asp:TextBox ID="ToTextBox" runat="server" /><br />
            <asp:Button ID="MailSubmitButton" runat="server" Text="Save" OnClick="MailSubmitButton_Click" />
        </asp:View>
        <asp:View ID="FrontPageView" runat="server">
            The front page shows the top categories with their subcategories and the brands strip.
        </asp:View>
        <asp:View ID="PasswordView" runat="server">
            Current password: <asp:TextBox ID="CurrentPasswordTextBox" runat="server" TextMode="Password" /><br />
            New password: <asp:TextBox ID="NewPasswordTextBox" runat="server" TextMode="Password" /><br />
            New password again: <asp:TextBox ID="New2PasswordTextBox" runat="server" TextMode="Password" /><br />
            <asp:Button ID="PasswordSubmitButton" runat="server" Text="Change" OnClick="PasswordSubmitButton_Click" />
            <asp:Label ID="PasswordErrorLabel" runat="server" ForeColor="Red" />
        </asp:View>
        <asp:View ID="GoogleView" runat="server">
            Analytics code: <pre><asp:Label ID="AnalyticsLabel" runat="server" /></pre>
            Sitemap: <asp:HyperLink ID="SitemapLink" runat="server" />
        </asp:View>
    </asp:MultiView>
</asp:Content>
