<%@ Page Title="Blog categories" Language="C#" MasterPageFile="~/Admins/AdminMaster.Master" AutoEventWireup="true" CodeBehind="BlogCategoriesList.aspx.cs" Inherits="NorsaLor.Admins.Modules.BlogSection.BlogCategoriesList" %>
<asp:Content ContentPlaceHolderID="Content_Title" runat="server">Blog categories</asp:Content>
<asp:Content ContentPlaceHolderID="Content_Toolbar" runat="server"><a href="BlogCategoriesAddEdit.aspx">Add category</a> <asp:LinkButton ID="Btn_SaveOrder" runat="server" OnClick="Btn_SaveOrder_Click">Save order</asp:LinkButton></asp:Content>
<asp:Content ContentPlaceHolderID="Content_Main" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:Repeater ID="Repeater_Categories" runat="server" OnItemCommand="Repeater_Categories_ItemCommand">
        <HeaderTemplate><table class="list"><tr><th>ID</th><th>Name</th><th>Order</th><th></th></tr></HeaderTemplate>
        <ItemTemplate>
            <tr>
                <td><asp:Label ID="LblUID" runat="server" Text='<%# Eval("ID") %>'></asp:Label></td>
                <td><%# HttpUtility.HtmlEncode(Eval("CategoryName")) %></td>
                <td><asp:TextBox ID="TxtOrderBy" runat="server" Text='<%# Eval("OrderBy") %>' Width="40"></asp:TextBox></td>
                <td><a href='BlogCategoriesAddEdit.aspx?CategoryUID=<%# Eval("ID") %>'>Edit</a>
                    <asp:LinkButton ID="LnkDelete" runat="server" CommandName="Delete" CommandArgument='<%# Eval("ID") %>'>Delete</asp:LinkButton></td>
            </tr>
        </ItemTemplate>
        <FooterTemplate></table></FooterTemplate>
    </asp:Repeater>
</asp:Content>
