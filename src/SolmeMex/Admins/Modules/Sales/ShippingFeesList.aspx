<%@ Page Title="Shipping fees" Language="C#" MasterPageFile="~/Admins/AdminMaster.Master" AutoEventWireup="true" CodeBehind="ShippingFeesList.aspx.cs" Inherits="SolmeMex.Admins.Modules.Sales.ShippingFeesList" %>
<asp:Content ContentPlaceHolderID="Content_Title" runat="server">Shipping fees</asp:Content>
<asp:Content ContentPlaceHolderID="Content_Toolbar" runat="server">
    <a href="ShippingFeesAddEdit.aspx?CountryID=<%= DdlCountries.SelectedValue %>">Add shipping fee</a>
    <asp:LinkButton ID="BtnDeleteAll" runat="server" Visible="false">Delete all</asp:LinkButton>
</asp:Content>
<asp:Content ContentPlaceHolderID="Content_Main" runat="server">
    <p>Country <asp:DropDownList ID="DdlCountries" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DdlCountries_SelectedIndexChanged1"></asp:DropDownList>
        State <asp:DropDownList ID="DdlStateProvinces" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DdlStateProvinces_SelectedIndexChanged1"></asp:DropDownList></p>
    <asp:Repeater ID="Repeater_ShippingFeesList" runat="server" OnItemCommand="Repeater_ShippingFeesList_ItemCommand1">
        <HeaderTemplate><table><tr><th>Country</th><th>State</th><th>Items count</th><th>Fees</th><th></th></tr></HeaderTemplate>
        <ItemTemplate><tr>
            <td><%# HttpUtility.HtmlEncode(Eval("CountryName")) %></td>
            <td><%# HttpUtility.HtmlEncode(Eval("StateProvinceName") ?? "All States") %></td>
            <td><%# Eval("ShippingItemsCount") %></td>
            <td><%# Eval("ShippingFees") %></td>
            <td><a href="ShippingFeesAddEdit.aspx?Id=<%# Eval("ShippingFees_ID") %>&amp;CountryID=<%# Eval("CountryID") %>">Edit</a>
                <asp:LinkButton ID="LnkDelete" runat="server" CommandName="Del" CommandArgument='<%# Eval("ShippingFees_ID") %>' OnClientClick="return confirm('Delete this fee?');">Delete</asp:LinkButton></td>
        </tr></ItemTemplate>
        <FooterTemplate></table></FooterTemplate>
    </asp:Repeater>
</asp:Content>
