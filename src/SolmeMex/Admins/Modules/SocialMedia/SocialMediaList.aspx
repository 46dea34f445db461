<%@ Page Title="Social media" Language="C#" MasterPageFile="~/Admins/AdminMaster.Master" AutoEventWireup="true" CodeBehind="SocialMediaList.aspx.cs" Inherits="SolmeMex.Admins.Modules.SocialMedia.SocialMediaList" %>
<asp:Content ContentPlaceHolderID="Content_Title" runat="server">Social media</asp:Content>
<asp:Content ContentPlaceHolderID="Content_Toolbar" runat="server"><a href="SocialMediaAddEdit.aspx">Add social media</a> <asp:LinkButton ID="Btn_SaveOrder" runat="server" OnClick="Btn_SaveOrder_Click">Save order</asp:LinkButton></asp:Content>
<asp:Content ContentPlaceHolderID="Content_Main" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:Repeater ID="Repeater_SocialMedia" runat="server" OnItemCommand="Repeater_SocialMedia_ItemCommand">
        <HeaderTemplate><table class="list"><tr><th></th><th>Name</th><th>URL</th><th>Order</th><th>Published</th><th></th></tr></HeaderTemplate>
        <ItemTemplate>
            <tr>
                <td><img src='<%# Common.GeneralUtilities.AppSettings("SocialMedia") + "/" + Eval("SocialIcon") %>' alt="" width="24" /></td>
                <td><%# HttpUtility.HtmlEncode(Eval("SocialName")) %></td>
                <td><%# HttpUtility.HtmlEncode(Eval("SocialURL")) %></td>
                <td><asp:TextBox ID="TxtOrderBy" runat="server" Text='<%# Eval("OrderBy") %>' Width="40"></asp:TextBox>
                    <asp:HiddenField ID="HF_UID" runat="server" Value='<%# Eval("SocialID") %>' /></td>
                <td><asp:LinkButton ID="LnkPublish" runat="server" CommandName="Publish" CommandArgument='<%# Eval("SocialID") %>'><%# (bool)Eval("Publish") ? "Published" : "Unpublished" %></asp:LinkButton></td>
                <td><a href='SocialMediaAddEdit.aspx?ID=<%# Eval("SocialID") %>'>Edit</a>
                    <asp:LinkButton ID="LnkDelete" runat="server" CommandName="Delete" CommandArgument='<%# Eval("SocialID") %>'>Delete</asp:LinkButton></td>
            </tr>
        </ItemTemplate>
        <FooterTemplate></table></FooterTemplate>
    </asp:Repeater>
</asp:Content>
