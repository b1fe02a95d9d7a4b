<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="Header.ascx.cs" Inherits="ShopzillaAPI.Controls.HF.Header" %>
<%@ Register Assembly="ShopzillaAPI" Namespace="OboutInc.EasyMenu_Pro" TagPrefix="obout" %>
<table width="100%">
    <tr>
        <td><asp:Image ID="LogoImage" runat="server" ImageUrl="~/images/logo.gif" AlternateText="Logo" /></td>
        <td>
            <asp:HyperLink ID="HomeHL" runat="server" NavigateUrl="~/default.aspx" Text="Home" /> |
            <asp:HyperLink ID="CategoriesHL" runat="server" NavigateUrl="~/siteindex.aspx" Text="Categories" /> |
            <asp:HyperLink ID="AboutUSHL" runat="server" NavigateUrl="~/aboutus.aspx" Text="About Us" /> |
            <asp:HyperLink ID="ContactUSHL" runat="server" NavigateUrl="~/contactus.aspx" Text="Contact Us" />
        </td>
    </tr>
</table>
<asp:Panel ID="SearchPanel" runat="server">
    <asp:Panel ID="SearchLeftPanel" runat="server" style="display: inline"><asp:Image ID="LeftSearchImage" runat="server" ImageUrl="~/images/search_left.gif" /></asp:Panel>
    <asp:TextBox ID="SearchTextBox" runat="server" />
    <asp:Button ID="FindButton" runat="server" Text="Find" OnClick="FindButton_Click" />
    <asp:Panel ID="SearchRightPanel" runat="server" style="display: inline"><asp:Image ID="RightSeachImage" runat="server" ImageUrl="~/images/search_right.gif" /></asp:Panel>
</asp:Panel>
<asp:SqlDataSource ID="sds1" runat="server" ConnectionString="<%$ ConnectionStrings:APIDB %>" ProviderName="<%$ ConnectionStrings:APIDB.ProviderName %>"
    SelectCommand="SELECT * FROM [Menu] ORDER BY [MenuId]" FilterExpression="ParentId = 0" />
<obout:EasyMenu ID="EasyMenuMain" runat="server" />
<asp:PlaceHolder ID="EasyMenuItemsContainer" runat="server">
    <ul class="easymenu">
    <asp:Repeater ID="MenuRepeater" runat="server" DataSourceID="sds1">
        <ItemTemplate>
            <li><a href='<%# Eval("LevelURL") %>'><%# Eval("InnerHtml") %></a>
                <ul>
                <asp:Repeater ID="SubMenuRepeater" runat="server" DataSource='<%# ((System.Data.DataRowView)Container.DataItem).DataView.Table.Select("ParentId = " + Eval("MenuId"), "MenuId") %>'>
                    <ItemTemplate><li><a href='<%# ((System.Data.DataRow)Container.DataItem)["LevelURL"] %>'><%# ((System.Data.DataRow)Container.DataItem)["InnerHtml"] %></a></li></ItemTemplate>
                </asp:Repeater>
                </ul>
            </li>
        </ItemTemplate>
    </asp:Repeater>
    </ul>
</asp:PlaceHolder>
