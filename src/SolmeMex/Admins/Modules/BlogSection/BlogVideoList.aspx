<%@ Page Title="Blog videos" Language="C#" MasterPageFile="~/Admins/AdminMaster.Master" AutoEventWireup="true" CodeBehind="BlogVideoList.aspx.cs" Inherits="NorsaLor.Admins.Modules.BlogSection.BlogVideoList" %>
<asp:Content ContentPlaceHolderID="Content_Title" runat="server">Blog videos</asp:Content>
<asp:Content ContentPlaceHolderID="Content_Toolbar" runat="server"><a href='BlogVideoaddedit.aspx?BlogID=<%: Request.QueryString["BlogID"] %>'>Add video</a> <a href="BlogList.aspx">Back to blogs</a></asp:Content>
<asp:Content ContentPlaceHolderID="Content_Main" runat="server">
    <asp:Repeater ID="RepeaterBlogVideos" runat="server" OnItemCommand="RepeaterBlogVideos_ItemCommand">
        <HeaderTemplate><table class="list"><tr><th>Title</th><th>Brief</th><th>Link</th><th>Visible</th><th>Home page</th><th></th></tr></HeaderTemplate>
        <ItemTemplate>
            <tr>
                <td><%# HttpUtility.HtmlEncode(Eval("Title")) %></td>
                <td><%# HttpUtility.HtmlEncode(Eval("Brief")) %></td>
                <td><a href='<%# HttpUtility.HtmlEncode(Eval("Embed")) %>'><%# HttpUtility.HtmlEncode(Eval("Embed")) %></a></td>
                <td><%# Eval("IsVisible") %></td>
                <td><%# Eval("ShowInHome") %></td>
                <td><a href='BlogVideoaddedit.aspx?BlogID=<%# Eval("BlogID") %>&amp;ID=<%# Eval("VideoUID") %>'>Edit</a>
                    <asp:LinkButton ID="LnkDelete" runat="server" CommandName="Delete" CommandArgument='<%# Eval("VideoUID") %>'>Delete</asp:LinkButton></td>
            </tr>
        </ItemTemplate>
        <FooterTemplate></table></FooterTemplate>
    </asp:Repeater>
</asp:Content>
