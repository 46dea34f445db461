<%@ Page Title="Language" Language="C#" MasterPageFile="~/Admins/AdminMaster.Master" AutoEventWireup="true" CodeBehind="LangAddEdit.aspx.cs" Inherits="SolmeMex.Admins.Modules.Languages.LangAddEdit" %>
<asp:Content ContentPlaceHolderID="Content_Title" runat="server">Language</asp:Content>
<asp:Content ContentPlaceHolderID="Content_Main" runat="server">
    <div class="form">
        <p><label>Name</label> <asp:TextBox ID="TxtLangName" runat="server"></asp:TextBox>
            <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="TxtLangName" ErrorMessage="Enter the name"></asp:RequiredFieldValidator></p>
        <p><label>Culture</label> <asp:TextBox ID="TxtLangSymbol" runat="server" placeholder="en-US"></asp:TextBox>
            <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="TxtLangSymbol" ErrorMessage="Enter the culture"></asp:RequiredFieldValidator></p>
        <asp:HiddenField ID="Hf_LangID" runat="server" />
        <p><asp:Button ID="BtnSaveInfo" runat="server" Text="Save" OnClick="BtnSaveInfo_Click" />
            <asp:Button ID="BtnCancel" runat="server" Text="Cancel" OnClick="BtnCancel_Click" CausesValidation="false" /></p>
    </div>
</asp:Content>
