<%@ Page Title="Orders" Language="C#" MasterPageFile="~/Admins/AdminMaster.Master" AutoEventWireup="true" CodeBehind="OrderList.aspx.cs" Inherits="NorsaLor.Admins.Modules.Sales.OrderList" %>
<asp:Content ContentPlaceHolderID="Content_Title" runat="server">Orders</asp:Content>
<asp:Content ContentPlaceHolderID="Content_Toolbar" runat="server">
    <asp:LinkButton ID="BtnDeleteAll" runat="server" OnClick="BtnDeleteAll_Click1" OnClientClick="return confirm('Delete all orders?');">Delete all</asp:LinkButton>
</asp:Content>
<asp:Content ContentPlaceHolderID="Content_Main" runat="server">
    <asp:Repeater ID="Repeater_OrdersList" runat="server" OnItemCommand="Repeater_OrdersList_ItemCommand1">
        <HeaderTemplate><table><tr><th>Order #</th><th>Date</th><th>Customer</th><th>E-mail</th><th>Items</th><th>Total</th><th>Paid</th><th></th></tr></HeaderTemplate>
        <ItemTemplate><tr>
            <td><%# Eval("OrderGuidInt") %></td>
            <td><%# Eval("CreatedOnUtc", "{0:MM/dd/yyyy HH:mm}") %></td>
            <td><%# HttpUtility.HtmlEncode(Eval("CustomerName")) %></td>
            <td><%# HttpUtility.HtmlEncode(Eval("CustomerEmail")) %></td>
            <td><%# Eval("ItemsCount") %></td>
            <td><%# Eval("OrderTotal", "{0:0.00}") %></td>
            <td><%# (bool)Eval("IsPaid") ? "Paid" : "Not Paid" %></td>
            <td><a href="OrderAddEdit.aspx?OrderID=<%# Eval("OrderUID") %>">View</a>
                <a href="OrderAddEdit.aspx?OrderID=<%# Eval("OrderUID") %>&amp;SendMail=1">Send mails</a>
                <asp:LinkButton ID="LnkPay" runat="server" CommandName="Pay" CommandArgument='<%# Eval("OrderUID") %>'><%# (bool)Eval("IsPaid") ? "Mark not paid" : "Mark paid" %></asp:LinkButton>
                <asp:LinkButton ID="LnkDelete" runat="server" CommandName="Del" CommandArgument='<%# Eval("OrderUID") %>' OnClientClick="return confirm('Delete this order?');">Delete</asp:LinkButton></td>
        </tr></ItemTemplate>
        <FooterTemplate></table></FooterTemplate>
    </asp:Repeater>
</asp:Content>
