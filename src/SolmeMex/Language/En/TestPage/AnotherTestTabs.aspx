<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="AnotherTestTabs.aspx.cs" Inherits="NorsaLor.Language.En.TestPage.AnotherTestTabs" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Another test tabs</title></head>
<body>
<form id="form1" runat="server">
<ul><li id="phototab" runat="server"><a href="#tabphoto">Photos</a></li><li id="videotab" runat="server"><a href="#tabvideo">Videos</a></li></ul>
<div id="tabphoto" runat="server">Photos</div>
<div id="tabvideo" runat="server">Videos</div>
</form>
</body>
</html>
