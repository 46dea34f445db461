<%@ Page Title="Shipping fees" Language="C#" MasterPageFile="~/Admins/AdminMaster.Master" AutoEventWireup="true" CodeBehind="ShippingFeesAddEdit.aspx.cs" Inherits="SolmeMex.Admins.Modules.Sales.ShippingFeesAddEdit" %>
<asp:Content ContentPlaceHolderID="Content_Title" runat="server">Shipping fees</asp:Content>
<asp:Content ContentPlaceHolderID="Content_Toolbar" runat="server">
    <a href="ShippingFeesList.aspx?CountryID=<%= DdlCountries.SelectedValue %>">Back to the list</a>
    <asp:LinkButton ID="Btn_Delete" runat="server" Visible="false">Delete</asp:LinkButton>
</asp:Content>
<asp:Content ContentPlaceHolderID="Content_Main" runat="server">
    <p>Country <asp:DropDownList ID="DdlCountries" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DdlCountries_SelectedIndexChanged1"></asp:DropDownList></p>
    <p>State <asp:DropDownList ID="DdlStateProvinces" runat="server"></asp:DropDownList></p>
    <p>Items count <asp:TextBox ID="TxtShippingItemsCount" runat="server"></asp:TextBox></p>
    <p>Fees <asp:TextBox ID="TxtShippingFees" runat="server"></asp:TextBox></p>
    <p><asp:Label ID="Lbl_Alert" runat="server" Visible="false">Add the fee for 1 item first: the first tier of a state must be for 1 item.</asp:Label></p>
    <p><asp:Button ID="BtnSubmit" runat="server" Text="Save" OnClick="BtnSubmit_Click1" /></p>
    <asp:HiddenField ID="HF_CountryID" runat="server" />
</asp:Content>
