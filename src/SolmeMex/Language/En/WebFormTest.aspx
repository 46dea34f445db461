<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="WebFormTest.aspx.cs" Inherits="NorsaLor.Language.En.WebFormTest" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>WebFormTest</title></head>
<body>
<form id="form1" runat="server"></form>
</body>
</html>
