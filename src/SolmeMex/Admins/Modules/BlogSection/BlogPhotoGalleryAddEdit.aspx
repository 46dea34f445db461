<%@ Page Title="Add Photo" Language="C#" MasterPageFile="~/Admins/AdminMaster.Master" AutoEventWireup="true" CodeBehind="BlogPhotoGalleryAddEdit.aspx.cs" Inherits="NorsaLor.Admins.Modules.BlogSection.BlogPhotoGalleryAddEdit" %>
<asp:Content ContentPlaceHolderID="Content_Title" runat="server"><%: Title %></asp:Content>
<asp:Content ContentPlaceHolderID="Content_Main" runat="server">
    <div class="form">
        <p><label>Name</label> <asp:TextBox ID="TxtPhotoName" runat="server"></asp:TextBox>
            <asp:RequiredFieldValidator ID="RequiredFieldValidatorPlayerFirstName" runat="server" ControlToValidate="TxtPhotoName" ErrorMessage="Enter the name"></asp:RequiredFieldValidator></p>
        <p><label>Description</label> <asp:TextBox ID="TxtDescription" runat="server" TextMode="MultiLine"></asp:TextBox></p>
        <p><label>Published</label> <asp:DropDownList ID="DdlPublish" runat="server"><asp:ListItem Value="True">Yes</asp:ListItem><asp:ListItem Value="False">No</asp:ListItem></asp:DropDownList></p>
        <p><label>Photo</label> <asp:FileUpload ID="FileUploadImg" runat="server" /> <asp:Image ID="MainImg" runat="server" Width="120" /></p>
        <p><asp:Button ID="BtnSaveInfo" runat="server" Text="Save" OnClick="BtnSaveInfo_Click" /></p>
    </div>
</asp:Content>
