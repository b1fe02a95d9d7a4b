<%@ Page Language="C#" MasterPageFile="~/default.master" AutoEventWireup="true" CodeBehind="main.cs" Inherits="ShopzillaAPI.main" %>
<asp:Content ContentPlaceHolderID="Filters" runat="server">
    <asp:ScriptManager ID="MainPageScriptManager" runat="server" />
    <asp:Panel ID="FiltersHeaderPanel" runat="server"><asp:Label ID="FiltersLabel" runat="server" Text="Filters" Font-Bold="true" /></asp:Panel>
    <asp:Panel ID="FiltersPanel" runat="server"><asp:PlaceHolder ID="FiltersPlaceHolder" runat="server" /></asp:Panel>
</asp:Content>
<asp:Content ContentPlaceHolderID="Body" runat="server">
    <asp:Panel ID="BodyHeaderPanel" runat="server">
        <asp:Label ID="BodyTotalResultsLabel" runat="server" Font-Bold="true" />
        <asp:Label ID="AllFiltersLabel" runat="server" />
        <asp:Label ID="SortLabel" runat="server" Text="Sort by:" />
        <asp:DropDownList ID="SortDropDownList" runat="server" AutoPostBack="true" OnSelectedIndexChanged="SortDropDownList_SelectedIndexChanged">
            <asp:ListItem Text="Relevance" Value="relevance" />
            <asp:ListItem Text="Price: low to high" Value="price_asc" />
            <asp:ListItem Text="Price: high to low" Value="price_desc" />
        </asp:DropDownList>
    </asp:Panel>
    <asp:Panel ID="BodyPanel" runat="server"><asp:PlaceHolder ID="ProductsPlaceHolder" runat="server" /></asp:Panel>
</asp:Content>
<asp:Content ContentPlaceHolderID="BodyFooter" runat="server">
    <asp:PlaceHolder ID="BodyFooterPlaceHolder" runat="server" />
</asp:Content>
<asp:Content ContentPlaceHolderID="Ads" runat="server">
    <asp:Panel ID="Panel1" runat="server"><asp:PlaceHolder ID="AdsPlaceHolder" runat="server" /></asp:Panel>
</asp:Content>
