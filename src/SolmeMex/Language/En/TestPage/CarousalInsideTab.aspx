<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="CarousalInsideTab.aspx.cs" Inherits="NorsaLor.Language.En.TestPage.CarousalInsideTab" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Carousel inside tab</title></head>
<body>
<form id="form1" runat="server"><div class="carousel">Carousel inside tab</div></form>
</body>
</html>
