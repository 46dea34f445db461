<%@ Page Title="Home slide" Language="C#" MasterPageFile="~/Admins/AdminMaster.Master" AutoEventWireup="true" CodeBehind="HomeSlidesAddEdit.aspx.cs" Inherits="SolmeMex.Admins.Modules.HomeSlides.HomeSlidesAddEdit" %>
<asp:Content ContentPlaceHolderID="Content_Title" runat="server"><asp:Label ID="lbl_Pathtitle" runat="server"></asp:Label></asp:Content>
<asp:Content ContentPlaceHolderID="Content_Main" runat="server">
    <div class="form">
        <asp:Label ID="LblTitle" runat="server" Visible="false"></asp:Label>
        <p><label>Title</label> <asp:TextBox ID="TxtSlideName" runat="server"></asp:TextBox>
            <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="TxtSlideName" ErrorMessage="Enter the title"></asp:RequiredFieldValidator></p>
        <p><label>Sub title</label> <asp:TextBox ID="TxtSlideBrief" runat="server"></asp:TextBox></p>
        <p><label>URL</label> <asp:TextBox ID="TxtSlideURL" runat="server"></asp:TextBox>
            <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="TxtSlideURL" ErrorMessage="Enter the URL"></asp:RequiredFieldValidator></p>
        <p><label>Button title</label> <asp:TextBox ID="TxtSlideBtn" runat="server"></asp:TextBox></p>
        <p><label>Description</label> <asp:TextBox ID="TxtDescription" runat="server" TextMode="MultiLine"></asp:TextBox></p>
        <p><label>Image</label> <asp:FileUpload ID="FileUpload1" runat="server" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator_Image" runat="server" ControlToValidate="FileUpload1" ErrorMessage="Choose the image"></asp:RequiredFieldValidator>
            <asp:Image ID="MainImg" runat="server" Width="200" /> <asp:LinkButton ID="BtnImgDel" runat="server" Visible="false"></asp:LinkButton></p>
        <asp:HiddenField ID="Hf_UID" runat="server" />
        <asp:HiddenField ID="Hf_LangID" runat="server" />
        <asp:HiddenField ID="Hf_Image" runat="server" />
        <p><asp:Button ID="BtnSaveInfo" runat="server" Text="Save" OnClick="BtnSaveInfo_Click" />
            <asp:Button ID="BtnCancel" runat="server" Text="Cancel" OnClick="BtnCancel_Click" CausesValidation="false" /></p>
    </div>
</asp:Content>
