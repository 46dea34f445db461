<%@ Page Title="Product ratings" Language="C#" MasterPageFile="~/Admins/AdminMaster.Master" AutoEventWireup="true" CodeBehind="RateList.aspx.cs" Inherits="NorsaLor.Admins.Modules.Customers.RateList" %>
<asp:Content ContentPlaceHolderID="Content_Title" runat="server">Product ratings</asp:Content>
<asp:Content ContentPlaceHolderID="Content_Main" runat="server">
    <asp:Repeater ID="Repeater_RateList" runat="server" OnItemCommand="Repeater_RateList_ItemCommand">
        <HeaderTemplate><table><tr><th>Date</th><th>Customer</th><th>Rating</th><th>Review</th><th></th></tr></HeaderTemplate>
        <ItemTemplate><tr>
            <td><%# Eval("CreatedOnUtc", "{0:MM/dd/yyyy HH:mm}") %></td>
            <td><%# HttpUtility.HtmlEncode(Eval("FirstName") + " " + Eval("LastName")) %></td>
            <td><%# Eval("Rating") %></td>
            <td><%# HttpUtility.HtmlEncode(Eval("ReviewText")) %></td>
            <td><asp:LinkButton ID="LnkDelete" runat="server" CommandName="Delete" CommandArgument='<%# Eval("Id") %>' OnClientClick="return confirm('Delete this rating?');">Delete</asp:LinkButton></td>
        </tr></ItemTemplate>
        <FooterTemplate></table></FooterTemplate>
    </asp:Repeater>
</asp:Content>
