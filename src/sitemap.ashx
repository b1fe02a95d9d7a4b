<%@ WebHandler Language="C#" Class="ShopzillaAPI.sitemap" %>
