<%@ Page Title="Discount type" Language="C#" MasterPageFile="~/Admins/AdminMaster.Master" AutoEventWireup="true" CodeBehind="DiscountTypeAddEdit.aspx.cs" Inherits="NorsaLor.Admins.Modules.DiscountTypes.DiscountTypeAddEdit" %>
<asp:Content ContentPlaceHolderID="Content_Title" runat="server">Discount type</asp:Content>
<asp:Content ContentPlaceHolderID="Content_Toolbar" runat="server">
    <asp:LinkButton ID="BtnSubmit" runat="server" OnClick="BtnSubmit_Click">Save</asp:LinkButton>
    <asp:HyperLink ID="BtnCancel" runat="server" NavigateUrl="DiscountTypeList.aspx">Cancel</asp:HyperLink>
    <asp:LinkButton ID="Btn_Delete" runat="server" OnClick="Btn_Delete_Click" OnClientClick="return confirm('Delete this discount type?');">Delete</asp:LinkButton>
</asp:Content>
<asp:Content ContentPlaceHolderID="Content_Main" runat="server">
    <p><asp:Label ID="lblDiscountTypeName" runat="server" AssociatedControlID="TxtDiscountTypeName">Name</asp:Label> <asp:TextBox ID="TxtDiscountTypeName" runat="server"></asp:TextBox></p>
    <p><asp:Label ID="lblDiscountTypeBrief" runat="server" AssociatedControlID="TxtDiscountTypeBrief">Brief</asp:Label> <asp:TextBox ID="TxtDiscountTypeBrief" runat="server" TextMode="MultiLine"></asp:TextBox></p>
    <p><asp:CheckBox ID="CH_Active" runat="server" Text="Active" /></p>
    <p><asp:CheckBox ID="CH_Percentage" runat="server" Text="Use percentage" /></p>
    <p><asp:CheckBox ID="CH_CouponCode" runat="server" Text="Coupon code" /></p>
    <p><asp:CheckBox ID="CH_OrderMinimumAmount" runat="server" Text="Order minimum amount" /></p>
    <p><asp:CheckBox ID="CH_MaximumDiscountedAmount" runat="server" Text="Maximum discounted amount" /></p>
    <p><asp:CheckBox ID="CH_MinimumDiscountedQuantity" runat="server" Text="Minimum discounted quantity" /></p>
    <p><asp:CheckBox ID="CH_MaximumDiscountedQuantity" runat="server" Text="Maximum discounted quantity" /></p>
    <p><asp:CheckBox ID="CH_OrderSubtotal" runat="server" Text="Applied to the order sub-total" /></p>
    <p><asp:CheckBox ID="CH_Shipping" runat="server" Text="Applied to shipping" /></p>
    <p><asp:CheckBox ID="CH_BuyNGetN" runat="server" Text="Buy N get N free" /></p>
    <asp:HiddenField ID="HF_DiscountTypeID" runat="server" />
</asp:Content>
