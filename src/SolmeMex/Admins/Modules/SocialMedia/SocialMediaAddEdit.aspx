<%@ Page Title="Social media" Language="C#" MasterPageFile="~/Admins/AdminMaster.Master" AutoEventWireup="true" CodeBehind="SocialMediaAddEdit.aspx.cs" Inherits="SolmeMex.Admins.Modules.SocialMedia.SocialMediaAddEdit" %>
<asp:Content ContentPlaceHolderID="Content_Title" runat="server">Social media <asp:Label ID="LblTitle" runat="server"></asp:Label></asp:Content>
<asp:Content ContentPlaceHolderID="Content_Main" runat="server">
    <div class="form">
        <p><label>Name</label> <asp:TextBox ID="TxtSocialName" runat="server"></asp:TextBox>
            <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="TxtSocialName" ErrorMessage="Enter the name"></asp:RequiredFieldValidator></p>
        <p><label>URL</label> <asp:TextBox ID="TxtSocialURL" runat="server"></asp:TextBox>
            <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="TxtSocialURL" ErrorMessage="Enter the URL"></asp:RequiredFieldValidator></p>
        <p><label>Published</label> <asp:DropDownList ID="DdlPublish" runat="server"><asp:ListItem Value="True">Yes</asp:ListItem><asp:ListItem Value="False">No</asp:ListItem></asp:DropDownList></p>
        <p><label>Icon</label> <asp:FileUpload ID="FileUpload1" runat="server" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator_Image" runat="server" ControlToValidate="FileUpload1" ErrorMessage="Choose the icon"></asp:RequiredFieldValidator>
            <asp:Image ID="MainImg" runat="server" Width="24" /></p>
        <asp:HiddenField ID="Hf_UID" runat="server" />
        <asp:HiddenField ID="Hf_Image" runat="server" />
        <p><asp:Button ID="BtnSaveInfo" runat="server" Text="Save" OnClick="BtnSaveInfo_Click" />
            <asp:Button ID="BtnCancel" runat="server" Text="Cancel" OnClick="BtnCancel_Click" CausesValidation="false" /></p>
    </div>
</asp:Content>
