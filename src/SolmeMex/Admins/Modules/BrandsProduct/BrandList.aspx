<%@ Page Title="Brands" Language="C#" MasterPageFile="~/Admins/AdminMaster.Master" AutoEventWireup="true" CodeBehind="BrandList.aspx.cs" Inherits="SolmeMex.Admins.Modules.BrandsProduct.BrandList" %>
<asp:Content ContentPlaceHolderID="Content_Title" runat="server">Brands</asp:Content>
<asp:Content ContentPlaceHolderID="Content_Toolbar" runat="server">
    <a href="/Admins/Modules/BrandsProduct/BrandAddEdit.aspx">Add</a>
    <asp:LinkButton ID="Btn_SaveOrder" runat="server" OnClick="Btn_SaveOrder_Click1">Save order</asp:LinkButton>
</asp:Content>
<asp:Content ContentPlaceHolderID="Content_Main" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <table class="list">
        <tr><th>Name</th><th>E-mail</th><th>Order</th><th>Active</th><th>Home page</th><th></th></tr>
        <asp:Repeater ID="RepeaterTbl" runat="server" OnItemCommand="RepeaterTbl_ItemCommand">
            <ItemTemplate>
                <tr class="brand">
                    <td class="name"><a href='BrandAddEdit.aspx?id=<%# Eval("ID") %>'><%# Eval("Name") %></a></td>
                    <td><%# Eval("EMail") %></td>
                    <td><asp:TextBox ID="TxtOrderBy" runat="server" Text='<%# Eval("DisplayOrder") %>' Width="40"></asp:TextBox>
                        <asp:HiddenField ID="HfBrandID" runat="server" Value='<%# Eval("ID") %>' /></td>
                    <td><asp:LinkButton ID="BtnActive" runat="server" CommandName="Active" CommandArgument='<%# Eval("ID") %>'><%# (bool)Eval("Active") ? "Yes" : "No" %></asp:LinkButton></td>
                    <td><asp:LinkButton ID="BtnHome" runat="server" CommandName="ShowOnHome" CommandArgument='<%# Eval("ID") %>'><%# (bool)Eval("ShowOnHome") ? "Yes" : "No" %></asp:LinkButton></td>
                    <td><asp:LinkButton ID="BtnDel" runat="server" CommandName="Delete" CommandArgument='<%# Eval("ID") %>' OnClientClick="return confirm('Delete this brand?');">Delete</asp:LinkButton></td>
                </tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
</asp:Content>
