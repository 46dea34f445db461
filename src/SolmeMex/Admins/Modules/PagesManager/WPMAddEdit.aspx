<%@ Page Title="Page" Language="C#" MasterPageFile="~/Admins/AdminMaster.Master" AutoEventWireup="true" CodeBehind="WPMAddEdit.aspx.cs" Inherits="SolmeMex.Admins.Modules.PagesManager.WPMAddEdit" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<%@ Register Assembly="AjaxControlToolkit" Namespace="AjaxControlToolkit" TagPrefix="ajaxToolkit" %>
<asp:Content ContentPlaceHolderID="Content_Title" runat="server"><asp:Label ID="LblTitle" runat="server"></asp:Label></asp:Content>
<asp:Content ContentPlaceHolderID="Content_Toolbar" runat="server"><a href="WPM.aspx">Back to pages</a></asp:Content>
<asp:Content ContentPlaceHolderID="Content_Main" runat="server">
    <telerik:RadScriptManager ID="RadScriptManager1" runat="server" />
    <telerik:RadAjaxLoadingPanel ID="RadAjaxLoadingPanel1" runat="server" />
    <telerik:RadWindowManager ID="RadWindowManager1" runat="server" />
    <div class="form">
        <asp:Panel ID="Panel_PageInfo" runat="server">
            <asp:Panel ID="Panel_IsMenuItem" runat="server">
                <p><label>Parent page</label> <asp:DropDownList ID="DdlParentPage" runat="server"></asp:DropDownList></p>
                <p><label>Title in menu</label> <asp:TextBox ID="TxtPageTitleInMenu" runat="server"></asp:TextBox></p>
                <p><label>Menu</label> <asp:DropDownList ID="DdlMenuNo" runat="server">
                    <asp:ListItem Value="0">None</asp:ListItem><asp:ListItem Value="1">Main menu</asp:ListItem><asp:ListItem Value="2">Menu 2</asp:ListItem><asp:ListItem Value="3">Footer menus</asp:ListItem><asp:ListItem Value="4">Menu 4</asp:ListItem>
                </asp:DropDownList></p>
            </asp:Panel>
            <telerik:RadAjaxPanel ID="RadAjaxPanel1" runat="server">
                <p><label>Page name</label> <asp:TextBox ID="TxtPageName" runat="server" AutoPostBack="true" OnTextChanged="TxtPageName_TextChanged1"></asp:TextBox>
                    <ajaxToolkit:FilteredTextBoxExtender ID="TxtPageName_FilteredTextBoxExtender" runat="server" TargetControlID="TxtPageName" FilterType="Custom, Numbers, LowercaseLetters, UppercaseLetters" ValidChars="-_" />
                    <asp:RequiredFieldValidator ID="RequiredFieldValidator_TxtPageName" runat="server" ControlToValidate="TxtPageName" ErrorMessage="Enter the page name"></asp:RequiredFieldValidator>
                    <asp:CompareValidator ID="CompareValidator1" runat="server" ControlToValidate="TxtPageName" ControlToCompare="txtPageNameFound" Operator="NotEqual" ErrorMessage="Choose another name"></asp:CompareValidator>
                    <asp:Label ID="LblNameAvailable" runat="server" Visible="false" CssClass="name-available">Name available</asp:Label>
                    <asp:Label ID="LblNameNotAvailable" runat="server" Visible="false" CssClass="name-not-available">Name not available</asp:Label>
                    <asp:TextBox ID="txtPageNameFound" runat="server" style="display:none"></asp:TextBox></p>
            </telerik:RadAjaxPanel>
            <p><label>Page title</label> <asp:TextBox ID="TxtPageTitle" runat="server"></asp:TextBox></p>
            <p><label>Published</label> <asp:DropDownList ID="DdlPublish" runat="server"><asp:ListItem Value="True">Yes</asp:ListItem><asp:ListItem Value="False">No</asp:ListItem></asp:DropDownList></p>
            <p><label>SEO change frequency</label> <asp:TextBox ID="TxtWpm_Seo_ChangeFreq" runat="server"></asp:TextBox>
                <label>SEO priority</label> <asp:TextBox ID="TxtWpm_Seo_Priority" runat="server"></asp:TextBox></p>
            <p><label>Meta description</label> <asp:TextBox ID="TxtMetaDescription" runat="server" TextMode="MultiLine"></asp:TextBox></p>
            <p><label>Meta keywords</label> <asp:TextBox ID="TxtMetaKeywords" runat="server" TextMode="MultiLine"></asp:TextBox></p>
            <asp:Panel ID="Panel_ExternalPage" runat="server">
                <p><label>External link</label> <asp:TextBox ID="TxtHttpURL" runat="server"></asp:TextBox>
                    <asp:DropDownList ID="ddlTarget" runat="server"><asp:ListItem Value="_self">Same window</asp:ListItem><asp:ListItem Value="_blank">New window</asp:ListItem></asp:DropDownList></p>
            </asp:Panel>
            <p><label>Image</label> <asp:FileUpload ID="FileUpload1" runat="server" /> <asp:Image ID="MainImg" runat="server" Width="120" />
                <asp:LinkButton ID="BtnImgDel" runat="server" Visible="false"></asp:LinkButton>
                <asp:HiddenField ID="Hf_Image" runat="server" /><asp:HiddenField ID="Hf_ImageCode" runat="server" /></p>
        </asp:Panel>
        <asp:Panel ID="Panel_Content" runat="server">
            <asp:Panel ID="Panel_Template" runat="server"><p><label>Template</label> <asp:DropDownList ID="ddlTemplates" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlTemplates_SelectedIndexChanged1"></asp:DropDownList></p></asp:Panel>
            <telerik:RadEditor ID="RadEditor1" runat="server" Width="100%"></telerik:RadEditor>
        </asp:Panel>
        <asp:HiddenField ID="Hf_PageID" runat="server" /><asp:HiddenField ID="Hf_ParentID" runat="server" /><asp:HiddenField ID="Hf_MenuNo" runat="server" />
        <asp:HiddenField ID="Hf_IsMenu" runat="server" /><asp:HiddenField ID="Hf_LangID" runat="server" /><asp:HiddenField ID="Hf_EditInfo" runat="server" />
        <p><asp:Button ID="BtnSaveInfo" runat="server" Text="Save" OnClick="BtnSaveInfo_Click1" />
            <asp:Button ID="BtnCancel" runat="server" Text="Cancel" OnClick="BtnCancel_Click1" CausesValidation="false" /></p>
    </div>
</asp:Content>
