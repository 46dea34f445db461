<%@ Page Title="Languages" Language="C#" MasterPageFile="~/Admins/AdminMaster.Master" AutoEventWireup="true" CodeBehind="Lang.aspx.cs" Inherits="SolmeMex.Admins.Modules.Languages.Lang" %>
<asp:Content ContentPlaceHolderID="Content_Title" runat="server">Languages</asp:Content>
<asp:Content ContentPlaceHolderID="Content_Toolbar" runat="server"><a href="LangAddEdit.aspx">Add language</a> <asp:LinkButton ID="Btn_SaveOrder" runat="server" OnClick="Btn_SaveOrder_Click">Save order</asp:LinkButton></asp:Content>
<asp:Content ContentPlaceHolderID="Content_Main" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <p><label>Default language</label> <asp:DropDownList ID="ddlLanguage" runat="server"></asp:DropDownList></p>
    <asp:Repeater ID="Repeater_MenuPages" runat="server" OnItemCommand="Repeater_Language_ItemCommand">
        <HeaderTemplate><table class="list"><tr><th>ID</th><th>Name</th><th>Culture</th><th>Order</th><th>Published</th><th></th></tr></HeaderTemplate>
        <ItemTemplate>
            <tr>
                <td><asp:Label ID="LblUID" runat="server" Text='<%# Eval("LangUID") %>'></asp:Label></td>
                <td><%# HttpUtility.HtmlEncode(Eval("Name")) %></td>
                <td><%# HttpUtility.HtmlEncode(Eval("LanguageCulture")) %></td>
                <td><asp:TextBox ID="TxtOrderBy" runat="server" Text='<%# Eval("DisplayOrder") %>' Width="40"></asp:TextBox></td>
                <td><asp:LinkButton ID="LnkPublish" runat="server" CommandName="Publish" CommandArgument='<%# Eval("LangUID") %>'><%# (bool)Eval("Published") ? "Published" : "Unpublished" %></asp:LinkButton></td>
                <td><a href='LangAddEdit.aspx?LangID=<%# Eval("LangUID") %>'>Edit</a>
                    <asp:LinkButton ID="LnkDelete" runat="server" CommandName="Delete" CommandArgument='<%# Eval("LangUID") %>'>Delete</asp:LinkButton></td>
            </tr>
        </ItemTemplate>
        <FooterTemplate></table></FooterTemplate>
    </asp:Repeater>
</asp:Content>
