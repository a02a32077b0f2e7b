<%@ Page Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" Inherits="SelsaRen.Comply.WebForms.Reports.Options.UserOptions" %>
<asp:Content ContentPlaceHolderID="cphMain" runat="server">
    <asp:UpdatePanel ID="up1" runat="server">
        <ContentTemplate>
            <asp:Label ID="lblDateTimeFormat" runat="server" AssociatedControlID="txtDateTimeFormat" Text="Date and time format:" />
            <asp:TextBox ID="txtDateTimeFormat" runat="server" />
            <asp:LinkButton ID="btnResetDateTimeFormat" runat="server" Text="Reset" OnClick="btnResetDateTimeFormat_Click" /><br />
            <asp:CheckBox ID="chkShowTimeAsUtc" runat="server" Text="Show time as UTC" />
            <asp:LinkButton ID="btnResetShowTimeAsUtc" runat="server" Text="Reset" OnClick="btnResetShowTimeAsUtc_Click" /><br />
            <asp:CheckBox ID="chkCaseSensitiveSearch" runat="server" Text="Case sensitive search" />
            <asp:LinkButton ID="btnResetCaseSensitiveSearch" runat="server" Text="Reset" OnClick="btnResetCaseSensitiveSearch_Click" /><br />
            <asp:Repeater ID="rptErrors" runat="server">
                <ItemTemplate><div class="error"><%# Container.DataItem %></div></ItemTemplate>
            </asp:Repeater>
            <asp:Repeater ID="rptMessages" runat="server">
                <ItemTemplate><div class="message"><%# Container.DataItem %></div></ItemTemplate>
            </asp:Repeater>
            <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
