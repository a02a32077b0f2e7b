<%@ Page Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" Inherits="SelsaRen.Comply.WebForms.Reports.Custom.CustomReport" %>
<%@ Register TagPrefix="uc" TagName="FilterEditor" Src="~/Reports/Custom/FilterEditor.ascx" %>
<%@ Register TagPrefix="uc" TagName="DisplaySelector" Src="~/Reports/Custom/DisplaySelector.ascx" %>
<%@ Register TagPrefix="uc" TagName="ReportViewerWrapper" Src="~/Reports/ReportViewerWrapper.ascx" %>
<asp:Content ContentPlaceHolderID="cphMain" runat="server">
    <asp:UpdatePanel ID="ReportBody" runat="server">
        <ContentTemplate>
            <uc:FilterEditor ID="filterEditor" runat="server" />
            <uc:DisplaySelector ID="displaySelector" runat="server" />
            <div id="customReportDebugView" runat="server" visible="false"></div>
            Order by: <asp:DropDownList ID="ddlOrderByColumn" runat="server" />
            <asp:RadioButtonList ID="rblOrderByDescending" runat="server" RepeatDirection="Horizontal">
                <asp:ListItem Value="false" Text="Ascending" />
                <asp:ListItem Value="true" Text="Descending" />
            </asp:RadioButtonList>
            <asp:Label ID="lblDateInfo" runat="server" />
            <asp:Button ID="btnGenerate" runat="server" Text="Generate" OnClick="btnGenerate_Click" />
            <div id="ServerSideErrors" runat="server" class="error"></div>
            <uc:ReportViewerWrapper ID="reportViewer" runat="server" />
        </ContentTemplate>
    </asp:UpdatePanel>
    <asp:Button ID="btnSaveReportDefinitionToFile" runat="server" Text="Save definition" OnClick="btnSaveReportDefinitionToFile_Click" />
    <asp:FileUpload ID="fuReportDefinition" runat="server" />
    <asp:Button ID="btnBrowse" runat="server" Text="Load definition" OnClick="btnBrowse_Click" />
</asp:Content>
