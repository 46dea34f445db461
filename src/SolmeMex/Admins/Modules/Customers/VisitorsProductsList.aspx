<%@ Page Title="Visited products" Language="C#" MasterPageFile="~/Admins/AdminMaster.Master" AutoEventWireup="true" CodeBehind="VisitorsProductsList.aspx.cs" Inherits="NorsaLor.Admins.Modules.Customers.VisitorsProductsList" %>
<asp:Content ContentPlaceHolderID="Content_Title" runat="server">Visited products</asp:Content>
<asp:Content ContentPlaceHolderID="Content_Main" runat="server">
    <asp:Repeater ID="Repeater_VisitorList" runat="server" OnItemCommand="Repeater_VisitorList_ItemCommand">
        <HeaderTemplate><table><tr><th>Product</th><th>Created</th><th>Visits</th><th></th></tr></HeaderTemplate>
        <ItemTemplate><tr>
            <td><%# HttpUtility.HtmlEncode(Eval("ProductName")) %></td>
            <td><%# Eval("CreatedOnUtc", "{0:MM/dd/yyyy}") %></td>
            <td><%# Eval("VisitorCounter") %></td>
            <td><asp:LinkButton ID="LnkReset" runat="server" CommandName="Reset" CommandArgument='<%# Eval("Id") %>'>Reset</asp:LinkButton></td>
        </tr></ItemTemplate>
        <FooterTemplate></table></FooterTemplate>
    </asp:Repeater>
</asp:Content>
