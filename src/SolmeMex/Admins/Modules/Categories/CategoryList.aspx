<%@ Page Title="Categories" Language="C#" MasterPageFile="~/Admins/AdminMaster.Master" AutoEventWireup="true" CodeBehind="CategoryList.aspx.cs" Inherits="SolmeMex.Admins.Modules.Categories.CategoryList" %>
<asp:Content ContentPlaceHolderID="Content_Title" runat="server">Categories</asp:Content>
<asp:Content ContentPlaceHolderID="Content_Toolbar" runat="server">
    <a href="/Admins/Modules/Categories/CategoryAddEdit.aspx">Add</a>
    <asp:LinkButton ID="Btn_SaveOrder" runat="server" OnClick="Btn_SaveOrder_Click">Save order</asp:LinkButton>
</asp:Content>
<asp:Content ContentPlaceHolderID="Content_Main" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <table class="list">
        <tr><th>Name</th><th>Order</th><th>Published</th><th>Top menu</th><th>Home page</th><th></th></tr>
        <asp:Repeater ID="RepeaterTbl" runat="server" OnItemCommand="RepeaterTbl_ItemCommand1">
            <ItemTemplate>
                <tr class="category">
                    <td class="name"><a href='CategoryAddEdit.aspx?id=<%# Eval("Id") %>'><%# Getname(Convert.ToString(Eval("CategoryName")), (int)Eval("Id")) %></a></td>
                    <td><asp:TextBox ID="TxtOrderBy" runat="server" Text='<%# Eval("DisplayOrder") %>' Width="40"></asp:TextBox>
                        <asp:HiddenField ID="HfCategoryID" runat="server" Value='<%# Eval("Id") %>' /></td>
                    <td><asp:LinkButton ID="BtnPublish" runat="server" CommandName="Publish" CommandArgument='<%# Eval("Id") %>'><%# (bool)Eval("Published") ? "Yes" : "No" %></asp:LinkButton></td>
                    <td><asp:LinkButton ID="BtnTopMenu" runat="server" CommandName="IncludeInTopMenu" CommandArgument='<%# Eval("Id") %>'><%# (bool)Eval("IncludeInTopMenu") ? "Yes" : "No" %></asp:LinkButton></td>
                    <td><asp:LinkButton ID="BtnHome" runat="server" CommandName="ShowOnHomePage" CommandArgument='<%# Eval("Id") %>'><%# (bool)Eval("ShowOnHomePage") ? "Yes" : "No" %></asp:LinkButton></td>
                    <td><asp:LinkButton ID="BtnDel" runat="server" CommandName="Delete" CommandArgument='<%# Eval("Id") %>' OnClientClick="return confirm('Delete this category?');">Delete</asp:LinkButton></td>
                </tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
</asp:Content>
