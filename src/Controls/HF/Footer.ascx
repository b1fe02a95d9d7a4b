<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="Footer.ascx.cs" Inherits="ShopzillaAPI.Controls.HF.Footer" %>
<hr />
<a href="/terms.aspx">Terms of use</a> | <a href="/siteindex.aspx">Category index</a> | <a href="/sitemap.ashx">Sitemap</a>
