<%@ Page Title="Blogs" Language="C#" MasterPageFile="~/Admins/AdminMaster.Master" AutoEventWireup="true" CodeBehind="BlogList.aspx.cs" Inherits="NorsaLor.Admins.Modules.BlogSection.BlogList" %>
<asp:Content ContentPlaceHolderID="Content_Title" runat="server">Blogs</asp:Content>
<asp:Content ContentPlaceHolderID="Content_Toolbar" runat="server"><a href="BlogAddEdit.aspx">Add blog</a> <a href="BlogCategoriesList.aspx">Blog categories</a></asp:Content>
<asp:Content ContentPlaceHolderID="Content_Main" runat="server">
    <asp:Repeater ID="Repeater_Blogs" runat="server" OnItemCommand="Repeater_Blogs_ItemCommand">
        <HeaderTemplate><table class="list"><tr><th></th><th>Name</th><th>Brief</th><th>Published</th><th>Home page</th><th>Added</th><th></th></tr></HeaderTemplate>
        <ItemTemplate>
            <tr>
                <td><img src='<%# Common.GeneralUtilities.AppSettings("BlogsThumbnailImages") + Eval("imageThumb") %>' alt="" width="60" /></td>
                <td><%# HttpUtility.HtmlEncode(Eval("name")) %></td>
                <td><%# HttpUtility.HtmlEncode(Eval("Brief")) %></td>
                <td><%# Eval("isPublished") %></td>
                <td><%# Eval("ShowInHomePage") %></td>
                <td><%# Eval("AddDate", "{0:yyyy-MM-dd}") %></td>
                <td><a href='BlogAddEdit.aspx?BlogUID=<%# Eval("BlogUID") %>'>Edit</a>
                    <a href='BlogPhotoGallery.aspx?BlogID=<%# Eval("BlogUID") %>'>Photos</a>
                    <a href='BlogVideoList.aspx?BlogID=<%# Eval("BlogUID") %>'>Videos</a>
                    <asp:LinkButton ID="LnkDelete" runat="server" CommandName="Delete" CommandArgument='<%# Eval("BlogUID") %>'>Delete</asp:LinkButton></td>
            </tr>
        </ItemTemplate>
        <FooterTemplate></table></FooterTemplate>
    </asp:Repeater>
</asp:Content>
