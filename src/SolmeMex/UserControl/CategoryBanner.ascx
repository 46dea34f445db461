<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="CategoryBanner.ascx.cs" Inherits="SolmeMex.UserControl.CategoryBanner" %>
