<%@ Page Title="Discount types" Language="C#" MasterPageFile="~/Admins/AdminMaster.Master" AutoEventWireup="true" CodeBehind="DiscountTypeList.aspx.cs" Inherits="NorsaLor.Admins.Modules.DiscountTypes.DiscountTypeList" %>
<asp:Content ContentPlaceHolderID="Content_Title" runat="server">Discount types</asp:Content>
<asp:Content ContentPlaceHolderID="Content_Toolbar" runat="server"><a href="DiscountTypeAddEdit.aspx">Add discount type</a></asp:Content>
<asp:Content ContentPlaceHolderID="Content_Main" runat="server">
    <asp:Repeater ID="Repeater_DiscountTypeList" runat="server">
        <HeaderTemplate><table><tr><th>Name</th><th>Brief</th><th>Active</th><th>Percentage</th><th>Coupon code</th><th>Buy N get N free</th><th></th></tr></HeaderTemplate>
        <ItemTemplate><tr>
            <td><%# HttpUtility.HtmlEncode(Eval("DiscountTypeName")) %></td>
            <td><%# HttpUtility.HtmlEncode(Eval("DiscountTypeBrief")) %></td>
            <td><%# Eval("Active") %></td>
            <td><%# Eval("IsUsePercentage") %></td>
            <td><%# Eval("IsAvailableCouponCode") %></td>
            <td><%# Eval("IsAvailable_BuyN_GetNfree") %></td>
            <td><a href="DiscountTypeAddEdit.aspx?id=<%# Eval("DiscountTypeUID") %>">Edit</a></td>
        </tr></ItemTemplate>
        <FooterTemplate></table></FooterTemplate>
    </asp:Repeater>
</asp:Content>
