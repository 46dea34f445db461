<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="InnerPage.aspx.cs" Inherits="SolmeMex.Language.En.InnerPage" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
    <h1><%: PageData.Wpm_PageTitle %></h1>
    <div class="page-content"><%= PageData.Wpm_Content %></div>
</body>
</html>
