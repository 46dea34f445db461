<%@ Page Title="Checkout" Language="C#" MasterPageFile="~/Language/En/Site.Master" AutoEventWireup="true" CodeBehind="Checkout.aspx.cs" Inherits="SolmeMex.Language.En.Customers.Checkout" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h1>Checkout</h1>
    <div id="msggg" runat="server"></div>
    <h2>Coupon</h2>
    <p><asp:TextBox ID="TxtCoupon" runat="server" placeholder="Coupon code"></asp:TextBox>
        <asp:LinkButton ID="Btn_ApplyCoupon" runat="server" OnClick="Btn_ApplyCoupon_Click" CausesValidation="false">Apply</asp:LinkButton></p>
    <asp:Panel ID="Pnl_CouponCodeWrong" runat="server" Visible="false" CssClass="coupon-wrong">The coupon code is not valid.</asp:Panel>
    <asp:Panel ID="Pnl_CouponCodeSucess" runat="server" Visible="false" CssClass="coupon-ok">The coupon code is applied.</asp:Panel>
    <h2>Billing details</h2>
    <p>Country <asp:DropDownList ID="DdlCountry" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DdlCountry_SelectedIndexChanged"></asp:DropDownList>
        <asp:RequiredFieldValidator ID="billDdlCountryvalid" runat="server" ControlToValidate="DdlCountry" ErrorMessage="Choose the country" ValidationGroup="Bill"></asp:RequiredFieldValidator></p>
    <p><asp:TextBox ID="fnametxt" runat="server" placeholder="First name"></asp:TextBox>
        <asp:RequiredFieldValidator ID="billFirst" runat="server" ControlToValidate="fnametxt" ErrorMessage="Enter the first name" ValidationGroup="Bill"></asp:RequiredFieldValidator></p>
    <p><asp:TextBox ID="lnametxt" runat="server" placeholder="Last name"></asp:TextBox>
        <asp:RequiredFieldValidator ID="billlast" runat="server" ControlToValidate="lnametxt" ErrorMessage="Enter the last name" ValidationGroup="Bill"></asp:RequiredFieldValidator></p>
    <p><asp:TextBox ID="companytxt" runat="server" placeholder="Company"></asp:TextBox></p>
    <p><asp:TextBox ID="addresstxt" runat="server" placeholder="Address"></asp:TextBox>
        <asp:RequiredFieldValidator ID="billaddresstxtvalid" runat="server" ControlToValidate="addresstxt" ErrorMessage="Enter the address" ValidationGroup="Bill"></asp:RequiredFieldValidator></p>
    <p><asp:TextBox ID="citytxt" runat="server" placeholder="City"></asp:TextBox></p>
    <p>State <asp:DropDownList ID="DdlState" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DdlState_SelectedIndexChanged"></asp:DropDownList></p>
    <p><asp:TextBox ID="zipcodetxt" runat="server" placeholder="Zip code"></asp:TextBox></p>
    <p><asp:TextBox ID="emailtxt" runat="server" placeholder="E-mail"></asp:TextBox>
        <asp:RequiredFieldValidator ID="billemailtxtvalid" runat="server" ControlToValidate="emailtxt" ErrorMessage="Enter the e-mail" ValidationGroup="Bill"></asp:RequiredFieldValidator>
        <asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="emailtxt" ErrorMessage="Enter a valid e-mail" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ValidationGroup="Bill"></asp:RegularExpressionValidator></p>
    <p><asp:TextBox ID="mobiletxt" runat="server" placeholder="Mobile"></asp:TextBox>
        <asp:RequiredFieldValidator ID="billmobiletxtvalid" runat="server" ControlToValidate="mobiletxt" ErrorMessage="Enter the mobile" ValidationGroup="Bill"></asp:RequiredFieldValidator></p>
    <p><asp:TextBox ID="TxtVatNumber" runat="server" placeholder="VAT number"></asp:TextBox></p>
    <h2>Your order</h2>
    <table class="order-summary">
        <asp:Repeater ID="Repeater_ProductDetails" runat="server">
            <ItemTemplate><tr><td><%# Eval("Name") %></td><td><%# Eval("Quantity") %> x <%# Eval("Price", "{0:0.00}") %></td></tr></ItemTemplate>
        </asp:Repeater>
    </table>
    <p>Sub total: <asp:Label ID="SubTotalLbl" runat="server"></asp:Label></p>
    <p>Discount: <asp:Label ID="DiscountLbl" runat="server"></asp:Label></p>
    <p>Shipping: <asp:Label ID="shiplbl" runat="server"></asp:Label></p>
    <p>Total: <asp:Label ID="Totallbl" runat="server"></asp:Label></p>
    <asp:HiddenField ID="HF_Address_Id" runat="server" />
    <asp:HiddenField ID="HF_currentcountry" runat="server" />
    <asp:HiddenField ID="HF_shiphdnolddd" runat="server" />
    <asp:HiddenField ID="totalhdnolddd" runat="server" />
    <asp:HiddenField ID="HF_TotalProduct" runat="server" />
    <asp:HiddenField ID="HF_ProductsCount" runat="server" />
    <asp:HiddenField ID="HF_DiscountPercentage" runat="server" />
    <p><asp:LinkButton ID="Btn_Save" runat="server" OnClick="Btn_Save_Click" ValidationGroup="Bill">Place order</asp:LinkButton></p>
</asp:Content>
