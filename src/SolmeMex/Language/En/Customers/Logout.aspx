<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Logout.aspx.cs" Inherits="SolmeMex.Language.En.Customers.Logout" %>
