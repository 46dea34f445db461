<%@ Page Title="Discounts" Language="C#" MasterPageFile="~/Admins/AdminMaster.Master" AutoEventWireup="true" CodeBehind="DiscountList.aspx.cs" Inherits="NorsaLor.Admins.Modules.Discounts.DiscountList" %>
<asp:Content ContentPlaceHolderID="Content_Title" runat="server">Discounts</asp:Content>
<asp:Content ContentPlaceHolderID="Content_Toolbar" runat="server"><a href="DiscountAddEdit.aspx">Add discount</a></asp:Content>
<asp:Content ContentPlaceHolderID="Content_Main" runat="server">
    <asp:Repeater ID="Repeater_DiscountList" runat="server">
        <HeaderTemplate><table><tr><th>Name</th><th>Brief</th><th>Type</th><th>Coupon code</th><th>Start</th><th>End</th><th>Active</th><th></th></tr></HeaderTemplate>
        <ItemTemplate><tr>
            <td><%# HttpUtility.HtmlEncode(Eval("DiscountName")) %></td>
            <td><%# HttpUtility.HtmlEncode(Eval("DiscountBrief")) %></td>
            <td><%# HttpUtility.HtmlEncode(Eval("DiscountTypeName")) %></td>
            <td><%# HttpUtility.HtmlEncode(Eval("CouponCode")) %></td>
            <td><%# Eval("StartDate", "{0:dd-MMM-yyyy HH:mm}") %></td>
            <td><%# Eval("EndDate", "{0:dd-MMM-yyyy HH:mm}") %></td>
            <td><%# Eval("Active") %></td>
            <td><a href="DiscountAddEdit.aspx?id=<%# Eval("DiscountUID") %>">Edit</a></td>
        </tr></ItemTemplate>
        <FooterTemplate></table></FooterTemplate>
    </asp:Repeater>
</asp:Content>
