<%@ Page Title="Pages" Language="C#" MasterPageFile="~/Admins/AdminMaster.Master" AutoEventWireup="true" CodeBehind="WPM.aspx.cs" Inherits="SolmeMex.Admins.Modules.PagesManager.WPM" %>
<asp:Content ContentPlaceHolderID="Content_Title" runat="server">Pages</asp:Content>
<asp:Content ContentPlaceHolderID="Content_Toolbar" runat="server">
    <a href='WPMAddEdit.aspx?IsMenu=1&amp;MenuNo=<%: ddlWpm_MenuNo.SelectedValue %>&amp;LangID=<%: ddlLanguage.SelectedValue %>'>Add menu page</a>
    <a href='WPMAddEdit.aspx?IsMenu=0&amp;LangID=<%: ddlLanguage.SelectedValue %>'>Add independent page</a>
    <asp:LinkButton ID="Btn_SaveOrder" runat="server" OnClick="Btn_SaveOrder_Click1">Save order</asp:LinkButton>
    <asp:LinkButton ID="Btn_SaveMenu" runat="server" OnClick="Btn_SaveMenu_Click1">Save menu</asp:LinkButton>
</asp:Content>
<asp:Content ContentPlaceHolderID="Content_Main" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:Panel ID="Panel1" runat="server"><label>Language</label> <asp:DropDownList ID="ddlLanguage" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlLanguage_SelectedIndexChanged"></asp:DropDownList></asp:Panel>
    <asp:Panel ID="Panel_MenuNo" runat="server"><label>Menu</label> <asp:DropDownList ID="ddlWpm_MenuNo" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlWpm_MenuNo_SelectedIndexChanged">
        <asp:ListItem Value="1">Main menu</asp:ListItem><asp:ListItem Value="2">Menu 2</asp:ListItem><asp:ListItem Value="3">Footer menus</asp:ListItem><asp:ListItem Value="4">Menu 4</asp:ListItem>
    </asp:DropDownList></asp:Panel>
    <h2>Menu pages</h2>
    <asp:Repeater ID="Repeater_MenuPages" runat="server" OnItemCommand="Repeater_MenuPages_ItemCommand1">
        <HeaderTemplate><table class="list"><tr><th>Name</th><th>Title</th><th>Order</th><th>Published</th><th>Active</th><th></th></tr></HeaderTemplate>
        <ItemTemplate>
            <tr>
                <td><%# Getname(HttpUtility.HtmlEncode(Eval("Wpm_PageName")), (int)Eval("Wpm_PageUID")) %></td>
                <td><%# HttpUtility.HtmlEncode(Eval("Wpm_PageTitle")) %></td>
                <td><asp:TextBox ID="TxtOrderBy" runat="server" Text='<%# Eval("Wpm_DisplayOrder") %>' Width="40"></asp:TextBox>
                    <asp:Label ID="LblUID" runat="server" Text='<%# Eval("Wpm_PageUID") %>' Visible="false"></asp:Label></td>
                <td><asp:LinkButton ID="LnkPublish" runat="server" CommandName="Publish" CommandArgument='<%# Eval("Wpm_PageUID") %>'><%# (bool)Eval("Wpm_Publish") ? "Published" : "Unpublished" %></asp:LinkButton></td>
                <td><asp:LinkButton ID="LnkActive" runat="server" CommandName="Active" CommandArgument='<%# Eval("Wpm_PageUID") %>'><%# (bool)Eval("Wpm_IsActive") ? "Active" : "Inactive" %></asp:LinkButton></td>
                <td><asp:HyperLink ID="LnkPreview" runat="server" Target="_blank" Text="Preview" NavigateUrl='<%# FormatURL(Eval("Wpm_PageName").ToString(), Convert.ToString(Eval("Wpm_HttpURL"))) %>' Visible='<%# Eval("Wpm_EnablePreview") %>' />
                    <asp:HyperLink ID="LnkEditInfo" runat="server" Text="Edit info" NavigateUrl='<%# "WPMAddEdit.aspx?PageID=" + Eval("Wpm_PageUID") + "&LangID=" + Eval("LangID") + "&MenuNo=" + Eval("Wpm_MenuNo") + "&IsMenu=1&EditInfo=1" %>' Visible='<%# Eval("Wpm_EnableEditInfo") %>' />
                    <asp:HyperLink ID="LnkEdit" runat="server" Text="Edit content" NavigateUrl='<%# "WPMAddEdit.aspx?PageID=" + Eval("Wpm_PageUID") + "&LangID=" + Eval("LangID") + "&MenuNo=" + Eval("Wpm_MenuNo") + "&IsMenu=1&EditInfo=0" %>' Visible='<%# Eval("Wpm_EnableEdit") %>' />
                    <asp:HyperLink ID="LnkAddSub" runat="server" Text="Add sub page" NavigateUrl='<%# "WPMAddEdit.aspx?IsMenu=1&MenuNo=" + Eval("Wpm_MenuNo") + "&LangID=" + Eval("LangID") + "&ParentID=" + Eval("Wpm_PageUID") %>' />
                    <asp:LinkButton ID="LnkDelete" runat="server" CommandName="Delete" CommandArgument='<%# Eval("Wpm_PageUID") %>' Visible='<%# Deletelevel(Eval("Wpm_PageUID").ToString(), (bool)Eval("Wpm_EnableDelete")) %>'>Delete</asp:LinkButton></td>
            </tr>
        </ItemTemplate>
        <FooterTemplate></table></FooterTemplate>
    </asp:Repeater>
    <h2>Independent pages</h2>
    <asp:Repeater ID="Repeater_IndependentPages" runat="server" OnItemCommand="Repeater_IndependentPages_ItemCommand1">
        <HeaderTemplate><table class="list"><tr><th>Name</th><th>Title</th><th></th></tr></HeaderTemplate>
        <ItemTemplate>
            <tr>
                <td><%# HttpUtility.HtmlEncode(Eval("Wpm_PageName")) %></td>
                <td><%# HttpUtility.HtmlEncode(Eval("Wpm_PageTitle")) %></td>
                <td><asp:HyperLink ID="LnkPreview" runat="server" Target="_blank" Text="Preview" NavigateUrl='<%# FormatURL(Eval("Wpm_PageName").ToString(), Convert.ToString(Eval("Wpm_HttpURL"))) %>' Visible='<%# Eval("Wpm_EnablePreview") %>' />
                    <asp:HyperLink ID="LnkEditInfo" runat="server" Text="Edit info" NavigateUrl='<%# "WPMAddEdit.aspx?PageID=" + Eval("Wpm_PageUID") + "&LangID=" + Eval("LangID") + "&IsMenu=0&EditInfo=1" %>' Visible='<%# Eval("Wpm_EnableEditInfo") %>' />
                    <asp:HyperLink ID="LnkEdit" runat="server" Text="Edit content" NavigateUrl='<%# "WPMAddEdit.aspx?PageID=" + Eval("Wpm_PageUID") + "&LangID=" + Eval("LangID") + "&IsMenu=0&EditInfo=0" %>' Visible='<%# Eval("Wpm_EnableEdit") %>' />
                    <asp:LinkButton ID="LnkDelete" runat="server" CommandName="Delete" CommandArgument='<%# Eval("Wpm_PageUID") %>' Visible='<%# Eval("Wpm_EnableDelete") %>'>Delete</asp:LinkButton></td>
            </tr>
        </ItemTemplate>
        <FooterTemplate></table></FooterTemplate>
    </asp:Repeater>
</asp:Content>
