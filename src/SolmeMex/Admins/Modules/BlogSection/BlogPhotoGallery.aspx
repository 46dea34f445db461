<%@ Page Title="Blog photos" Language="C#" MasterPageFile="~/Admins/AdminMaster.Master" AutoEventWireup="true" CodeBehind="BlogPhotoGallery.aspx.cs" Inherits="NorsaLor.Admins.Modules.BlogSection.BlogPhotoGallery" %>
<asp:Content ContentPlaceHolderID="Content_Title" runat="server">Blog photos</asp:Content>
<asp:Content ContentPlaceHolderID="Content_Toolbar" runat="server"><a href='BlogPhotoGalleryAddEdit.aspx?BlogID=<%: Request.QueryString["BlogID"] %>'>Add photo</a> <asp:LinkButton ID="Btn_SaveOrder" runat="server" OnClick="Btn_SaveOrder_Click">Save order</asp:LinkButton> <a href="BlogList.aspx">Back to blogs</a></asp:Content>
<asp:Content ContentPlaceHolderID="Content_Main" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:HiddenField ID="Hf_Blog_ID" runat="server" />
    <asp:Repeater ID="RepeaterBlogPhotos" runat="server" OnItemCommand="RepeaterBlogPhotos_ItemCommand1">
        <HeaderTemplate><table class="list"><tr><th></th><th>Name</th><th>Published</th><th>Order</th><th></th></tr></HeaderTemplate>
        <ItemTemplate>
            <tr>
                <td><img src='<%# Common.GeneralUtilities.AppSettings("MediaPhotoGalleryImages") + Eval("Image") %>' alt="" width="80" /></td>
                <td><%# HttpUtility.HtmlEncode(Eval("Name")) %></td>
                <td><%# Eval("isPublish") %></td>
                <td><asp:TextBox ID="TxtOrderBy" runat="server" Text='<%# Eval("DisplayInOrder") %>' Width="40"></asp:TextBox>
                    <asp:Label ID="LblUID" runat="server" Text='<%# Eval("PhotoID") %>' Visible="false"></asp:Label></td>
                <td><a href='BlogPhotoGalleryAddEdit.aspx?PhotoID=<%# Eval("PhotoID") %>'>Edit</a>
                    <asp:LinkButton ID="LnkDelete" runat="server" CommandName="Delete" CommandArgument='<%# Eval("PhotoID") %>'>Delete</asp:LinkButton></td>
            </tr>
        </ItemTemplate>
        <FooterTemplate></table></FooterTemplate>
    </asp:Repeater>
</asp:Content>
