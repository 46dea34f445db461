<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="CarouselTabTest.aspx.cs" Inherits="NorsaLor.Language.En.TestPage.CarouselTabTest" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Carousel tab test</title></head>
<body>
<form id="form1" runat="server"><div class="carousel">Carousel tab test</div></form>
</body>
</html>
