<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="BlogArea.ascx.cs" Inherits="NorsaLor.UserControl.BlogArea" %>
<div class="blog-area">
<asp:Repeater ID="Repeater_BlogInfo" runat="server">
    <ItemTemplate>
        <div class="blog">
            <img src='<%# Common.GeneralUtilities.AppSettings("BlogsThumbnailImages") + Eval("image") %>' alt="" />
            <h3><a href='<%# "/Language/En/BlogDetails/" + Eval("BlogUID") + "/" + Common.GeneralUtilities.GetUniqueName((string)Eval("name")) %>'><%# Eval("name") %></a></h3>
            <p><%# Eval("FirstName") %> <%# Eval("LastName") %>, <%# Eval("AddDate", "{0:dd MMM yyyy}") %></p>
            <p><%# Eval("Brief") %></p>
        </div>
    </ItemTemplate>
</asp:Repeater>
</div>
