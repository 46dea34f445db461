<%@ Page Title="Home slides" Language="C#" MasterPageFile="~/Admins/AdminMaster.Master" AutoEventWireup="true" CodeBehind="HomeSlidesList.aspx.cs" Inherits="SolmeMex.Admins.Modules.HomeSlides.HomeSlidesList" %>
<asp:Content ContentPlaceHolderID="Content_Title" runat="server">Home slides</asp:Content>
<asp:Content ContentPlaceHolderID="Content_Toolbar" runat="server"><a href='HomeSlidesAddEdit.aspx?SliderNo=<%: ddlSliderNo.SelectedValue %>&amp;LangID=<%: ddlLanguage.SelectedValue %>'>Add slide</a> <asp:LinkButton ID="Btn_SaveOrder" runat="server" OnClick="Btn_SaveOrder_Click1">Save order</asp:LinkButton></asp:Content>
<asp:Content ContentPlaceHolderID="Content_Main" runat="server">
    <p><label>Language</label> <asp:DropDownList ID="ddlLanguage" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlLanguage_SelectedIndexChanged"></asp:DropDownList>
        <label>Slider</label> <asp:DropDownList ID="ddlSliderNo" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlSliderNo_SelectedIndexChanged">
            <asp:ListItem Value="1">Slider 1</asp:ListItem><asp:ListItem Value="2">Slider 2</asp:ListItem><asp:ListItem Value="3">Slider 3</asp:ListItem><asp:ListItem Value="4">Slider 4</asp:ListItem>
        </asp:DropDownList>
        Image size: <%: hf_w.Value %> x <%: hf_h.Value %> <asp:HiddenField ID="hf_w" runat="server" /><asp:HiddenField ID="hf_h" runat="server" /></p>
    <p><asp:Image ID="Image_Sample" runat="server" Width="200" AlternateText="Slider layout" /></p>
    <asp:Repeater ID="Repeater_HomeSlides" runat="server" OnItemCommand="Repeater_HomeSlides_ItemCommand1">
        <HeaderTemplate><table class="list"><tr><th></th><th>Title</th><th>URL</th><th>Order</th><th></th></tr></HeaderTemplate>
        <ItemTemplate>
            <tr>
                <td><img src='<%# Common.GeneralUtilities.AppSettings("HomeSliderMain") + Eval("SlidePhotoName") %>' alt="" width="120" /></td>
                <td><%# HttpUtility.HtmlEncode(Eval("SlideTitle")) %></td>
                <td><%# HttpUtility.HtmlEncode(Eval("SlideURL")) %></td>
                <td><asp:TextBox ID="TxtOrderBy" runat="server" Text='<%# Eval("SlideOrderBy") %>' TabIndex='<%# Convert.ToInt16(Eval("SlideUID")) %>' Width="40"></asp:TextBox></td>
                <td><a href='HomeSlidesAddEdit.aspx?ID=<%# Eval("SlideUID") %>&amp;SliderNo=<%# Eval("SlideCategoryNo") %>&amp;LangID=<%# Eval("LangID") %>'>Edit</a>
                    <asp:LinkButton ID="LnkDelete" runat="server" CommandName="Delete" CommandArgument='<%# Eval("SlideUID") %>'>Delete</asp:LinkButton></td>
            </tr>
        </ItemTemplate>
        <FooterTemplate></table></FooterTemplate>
    </asp:Repeater>
</asp:Content>
