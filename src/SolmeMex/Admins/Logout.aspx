<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Logout.aspx.cs" Inherits="SolmeMex.Admins.Logout" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Logout</title></head>
<body><form id="form1" runat="server"></form></body>
</html>
