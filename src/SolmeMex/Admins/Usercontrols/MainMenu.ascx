<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="MainMenu.ascx.cs" Inherits="SolmeMex.Admins.Usercontrols.MainMenu" %>
<asp:Label ID="LblMenu" runat="server"></asp:Label>
