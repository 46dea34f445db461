<%@ Page Title="State / province" Language="C#" MasterPageFile="~/Admins/AdminMaster.Master" AutoEventWireup="true" CodeBehind="StateProvincesAddEdit.aspx.cs" Inherits="NorsaLor.Admins.Modules.Configurations.StateProvincesAddEdit" %>
<asp:Content ContentPlaceHolderID="Content_Title" runat="server">State / province</asp:Content>
<asp:Content ContentPlaceHolderID="Content_Toolbar" runat="server"><a href="StateProvincesList.aspx?CountryID=<%= DdlCountries.SelectedValue %>">Back to the list</a></asp:Content>
<asp:Content ContentPlaceHolderID="Content_Main" runat="server">
    <p>Country <asp:DropDownList ID="DdlCountries" runat="server"></asp:DropDownList></p>
    <p>Name <asp:TextBox ID="TxtStateProvince" runat="server"></asp:TextBox></p>
    <p><asp:Button ID="BtnSubmit" runat="server" Text="Save" OnClick="BtnSubmit_Click1" /></p>
    <asp:HiddenField ID="HF_StateProvinceID" runat="server" />
</asp:Content>
