<%@ Application Inherits="ShopzillaAPI.Global" Language="C#" %>
