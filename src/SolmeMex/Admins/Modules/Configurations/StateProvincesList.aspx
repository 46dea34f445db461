<%@ Page Title="States / provinces" Language="C#" MasterPageFile="~/Admins/AdminMaster.Master" AutoEventWireup="true" CodeBehind="StateProvincesList.aspx.cs" Inherits="NorsaLor.Admins.Modules.Configurations.StateProvincesList" %>
<asp:Content ContentPlaceHolderID="Content_Title" runat="server">States / provinces</asp:Content>
<asp:Content ContentPlaceHolderID="Content_Toolbar" runat="server">
    <a href="StateProvincesAddEdit.aspx?CountryID=<%= DdlCountries.SelectedValue %>">Add state / province</a>
    <asp:LinkButton ID="BtnDeleteAll" runat="server" Visible="false">Delete all</asp:LinkButton>
</asp:Content>
<asp:Content ContentPlaceHolderID="Content_Main" runat="server">
    <p>Country <asp:DropDownList ID="DdlCountries" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DdlCountries_SelectedIndexChanged1"></asp:DropDownList></p>
    <asp:Repeater ID="Repeater_StateProvinceList" runat="server" OnItemCommand="Repeater_StateProvinceList_ItemCommand1">
        <HeaderTemplate><table><tr><th>Name</th><th>Shipping fees</th><th></th></tr></HeaderTemplate>
        <ItemTemplate><tr>
            <td><%# HttpUtility.HtmlEncode(Eval("Name")) %></td>
            <td><%# Eval("FeesCount") %></td>
            <td><a href="StateProvincesAddEdit.aspx?Id=<%# Eval("Id") %>&amp;CountryID=<%# DdlCountries.SelectedValue %>">Edit</a>
                <asp:LinkButton ID="LnkDelete" runat="server" CommandName="Del" CommandArgument='<%# Eval("Id") %>' OnClientClick="return confirm('Delete this state?');">Delete</asp:LinkButton></td>
        </tr></ItemTemplate>
        <FooterTemplate></table></FooterTemplate>
    </asp:Repeater>
</asp:Content>
