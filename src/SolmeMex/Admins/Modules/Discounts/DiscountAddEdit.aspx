<%@ Page Title="Discount" Language="C#" MasterPageFile="~/Admins/AdminMaster.Master" AutoEventWireup="true" CodeBehind="DiscountAddEdit.aspx.cs" Inherits="NorsaLor.Admins.Modules.Discounts.DiscountAddEdit" EnableEventValidation="false" %>
<%@ Register Assembly="SolmeMex" Namespace="SolmeMex.Bases" TagPrefix="site" %>
<asp:Content ContentPlaceHolderID="Content_Title" runat="server">Discount</asp:Content>
<asp:Content ContentPlaceHolderID="Content_Toolbar" runat="server">
    <asp:LinkButton ID="Btn_SaveContinue" runat="server" OnClick="Btn_SaveContinue_Click">Save</asp:LinkButton>
    <asp:HyperLink ID="HyperLink1" runat="server" NavigateUrl="DiscountList.aspx">Back to the list</asp:HyperLink>
</asp:Content>
<asp:Content ContentPlaceHolderID="Content_Main" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server"></asp:ScriptManager>
    <asp:HiddenField ID="hidTAB" runat="server" />
    <p class="tabs"><a id="discountinfo" runat="server" href="#tab_discountinfo">Discount info</a>
        <a id="productdiscountlist" runat="server" href="#tab_productdiscountlist">Products</a>
        <a id="buyngetndiscount" runat="server" href="#tab_buyngetndiscount">Buy N get N free</a></p>

    <div id="tab_discountinfo">
        <p>Discount type <asp:DropDownList ID="Ddl_DiscountType" runat="server" AutoPostBack="true" OnSelectedIndexChanged="Ddl_DiscountType_SelectedIndexChanged"></asp:DropDownList></p>
        <p class="tabs"><asp:Repeater ID="RepLanguageTaps" runat="server"><ItemTemplate><a href="#lang_<%# Eval("LangUID") %>"><%# HttpUtility.HtmlEncode(Eval("Name")) %></a> </ItemTemplate></asp:Repeater></p>
        <asp:Repeater ID="RepLanguageTapContant" runat="server">
            <ItemTemplate><div id="lang_<%# Eval("LangUID") %>">
                <asp:HiddenField ID="HF_LanguageID" runat="server" Value='<%# Eval("LangUID") %>' />
                <p>Name <asp:TextBox ID="TxtDiscountName" runat="server"></asp:TextBox></p>
                <p>Description <asp:TextBox ID="TxtDiscountDescription" runat="server" TextMode="MultiLine"></asp:TextBox></p>
            </div></ItemTemplate>
        </asp:Repeater>
        <p>Start <asp:TextBox ID="TxtDiscountStartDate" runat="server" placeholder="dd-MMM-yyyy"></asp:TextBox> <asp:TextBox ID="txt_DiscountStartTime" runat="server" placeholder="HH:mm:ss"></asp:TextBox></p>
        <p>End <asp:TextBox ID="TxtDiscountEndDate" runat="server" placeholder="dd-MMM-yyyy"></asp:TextBox> <asp:TextBox ID="txt_DiscountEndTime" runat="server" placeholder="HH:mm:ss"></asp:TextBox></p>
        <div id="UsePercentage" runat="server"><asp:Label ID="LblUsePercentage" runat="server" AssociatedControlID="CH_UsePercentage">Use percentage</asp:Label> <asp:CheckBox ID="CH_UsePercentage" runat="server" AutoPostBack="true" OnCheckedChanged="CH_UsePercentage_CheckedChanged" /></div>
        <div id="PercentageValue" runat="server" visible="false"><asp:Label ID="LblPercentage" runat="server" AssociatedControlID="Txt_PercentageValue">Percentage</asp:Label> <asp:TextBox ID="Txt_PercentageValue" runat="server" CssClass="control-label"></asp:TextBox></div>
        <div id="AmountValue" runat="server"><asp:Label ID="LblAmountValue" runat="server" AssociatedControlID="Txt_AmountValue">Amount</asp:Label> <asp:TextBox ID="Txt_AmountValue" runat="server"></asp:TextBox></div>
        <div id="UseCouponCode" runat="server"><asp:Label ID="LblUseCouponCode" runat="server" AssociatedControlID="CH_UseCouponCode">Requires a coupon code</asp:Label> <asp:CheckBox ID="CH_UseCouponCode" runat="server" /></div>
        <div id="CouponCode" runat="server"><asp:Label ID="LblCouponCode" runat="server" AssociatedControlID="Txt_CouponCode">Coupon code</asp:Label> <asp:TextBox ID="Txt_CouponCode" runat="server"></asp:TextBox>
            <asp:CustomValidator ID="Custom_CouponCode" runat="server" ControlToValidate="Txt_CouponCode" OnServerValidate="Custom_CouponCode_ServerValidate" ErrorMessage="This coupon code is used by another discount"></asp:CustomValidator></div>
        <div id="OrderMinimumAmount" runat="server"><asp:Label ID="Lbl_OrderMinimumAmount" runat="server" AssociatedControlID="Txt_OrderMinimumAmount">Order minimum amount</asp:Label> <asp:TextBox ID="Txt_OrderMinimumAmount" runat="server"></asp:TextBox></div>
        <div id="MaximumDiscountedAmount" runat="server"><asp:Label ID="Lbl_MaximumDiscountedAmount" runat="server" AssociatedControlID="Txt_MaximumDiscountedAmount">Maximum discounted amount</asp:Label> <asp:TextBox ID="Txt_MaximumDiscountedAmount" runat="server"></asp:TextBox></div>
        <p>Limitation <asp:DropDownList ID="Ddl_TypeLimitation" runat="server" AutoPostBack="true" OnSelectedIndexChanged="Ddl_TypeLimitation_SelectedIndexChanged"></asp:DropDownList></p>
        <div id="LimitationCount" runat="server"><asp:Label ID="Label1" runat="server" AssociatedControlID="Txt_LimitationCount">Limitation times</asp:Label> <asp:TextBox ID="Txt_LimitationCount" runat="server"></asp:TextBox></div>
        <div id="Active" runat="server"><asp:Label ID="Lbl_Active" runat="server" AssociatedControlID="CH_Active">Active</asp:Label> <asp:CheckBox ID="CH_Active" runat="server" /></div>
        <div id="FirstOrderOnly" runat="server"><asp:Label ID="Lbl_FirstOrderOnly" runat="server" AssociatedControlID="CH_FirstOrderOnly">First order only</asp:Label> <asp:CheckBox ID="CH_FirstOrderOnly" runat="server" /></div>
        <div id="NotAppliedProductOldPrice" runat="server"><asp:Label ID="Lbl_NotAppliedProductOldPrice" runat="server" AssociatedControlID="CH_NotAppliedProductOldPrice">Not applied to products that have an old price</asp:Label> <asp:CheckBox ID="CH_NotAppliedProductOldPrice" runat="server" /></div>
    </div>

    <div id="tab_productdiscountlist">
        <h2>Products</h2>
        <asp:Panel ID="Panel_ProductListDiscount" runat="server">
            <p>Category <asp:DropDownList ID="Ddl_CategoryOfProduct" runat="server" AutoPostBack="true" OnSelectedIndexChanged="Ddl_CategoryOfProduct_SelectedIndexChanged"></asp:DropDownList></p>
            <table><tr>
                <td>All products<br /><site:ClientListBox ID="Lst_All" runat="server" SelectionMode="Multiple" Rows="10"></site:ClientListBox></td>
                <td><input type="button" value="&gt;&gt;" onclick="moveOptions('<%= Lst_All.ClientID %>', '<%= Lst_Selected.ClientID %>')" /><br />
                    <input type="button" value="&lt;&lt;" onclick="moveOptions('<%= Lst_Selected.ClientID %>', '<%= Lst_All.ClientID %>')" /></td>
                <td>In the discount<br /><site:ClientListBox ID="Lst_Selected" runat="server" SelectionMode="Multiple" Rows="10"></site:ClientListBox></td>
            </tr></table>
            <p><asp:Button ID="BtnSubmit" runat="server" Text="Save products" OnClick="BtnSubmit_Click" CausesValidation="false" OnClientClick="selectAllOptions();" /></p>
        </asp:Panel>
    </div>

    <div id="tab_buyngetndiscount">
        <h2>Buy N get N free</h2>
        <asp:Panel ID="AvailableBuyNGetN" runat="server" Visible="false">
            <asp:Repeater ID="Repeater_QuantityLimitationList" runat="server" OnItemCommand="Repeater_QuantityLimitationList_ItemCommand">
                <HeaderTemplate><table><tr><th>Buy</th><th>Get free</th><th></th></tr></HeaderTemplate>
                <ItemTemplate><tr>
                    <td><%# Eval("BuyN") %></td>
                    <td><%# Eval("GetNfree") %></td>
                    <td><asp:LinkButton ID="LnkDelete" runat="server" CommandName="Delete" CommandArgument='<%# Eval("BuyN") %>' CausesValidation="false">Delete</asp:LinkButton></td>
                </tr></ItemTemplate>
                <FooterTemplate></table></FooterTemplate>
            </asp:Repeater>
            <p>Buy <asp:TextBox ID="Txt_PurcahseQuantity" runat="server"></asp:TextBox> get <asp:TextBox ID="Txt_FreeQuantity" runat="server"></asp:TextBox> free
                <asp:Button ID="Btn_SaveSitting" runat="server" Text="Add" OnClick="Btn_SaveSitting_Click" CausesValidation="false" /></p>
        </asp:Panel>
        <asp:Panel ID="NotAvailableBuyNGetN" runat="server"><p>Buy N get N free is not available for this discount type.</p></asp:Panel>
    </div>
    <asp:HiddenField ID="HF_DiscountID" runat="server" />
    <asp:HiddenField ID="HF_DiscountCouponCode" runat="server" />
</asp:Content>
<asp:Content ContentPlaceHolderID="Content_Script" runat="server">
    <script>
        function moveOptions(from, to) {
            from = document.getElementById(from); to = document.getElementById(to);
            for (var i = 0; i < from.options.length;) { if (from.options[i].selected) to.appendChild(from.options[i]); else i++; }
        }
        function selectAllOptions() {
            ['<%= Lst_All.ClientID %>', '<%= Lst_Selected.ClientID %>'].forEach(function (id) {
                var list = document.getElementById(id);
                for (var i = 0; i < list.options.length; i++) list.options[i].selected = true;
            });
        }
    </script>
</asp:Content>
