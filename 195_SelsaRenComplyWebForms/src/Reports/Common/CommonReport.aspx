<%@ Page Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" Inherits="SelsaRen.Comply.WebForms.Reports.CommonReport" %>
<%@ Register TagPrefix="uc" TagName="CommonReportListSingleColumn" Src="~/Reports/Common/CommonReportListSingleColumn.ascx" %>
<%@ Register TagPrefix="uc" TagName="CommonReportParameters" Src="~/Reports/CommonReportParameters.ascx" %>
<%@ Register TagPrefix="uc" TagName="ReportViewerWrapper" Src="~/Reports/ReportViewerWrapper.ascx" %>
<asp:Content ContentPlaceHolderID="cphMain" runat="server">
    <uc:CommonReportListSingleColumn ID="CommonReportListSingleColumn1" runat="server" />
    <asp:UpdatePanel ID="ReporddtBody" runat="server">
        <ContentTemplate>
            <h2><%= ReportTitle %></h2>
            <p><%= Description %></p>
            <asp:Panel ID="pnlGenerate" runat="server">
                <uc:CommonReportParameters ID="parameters" runat="server" />
                Order by: <asp:DropDownList ID="ddlOrderByColumn" runat="server" />
                <asp:RadioButtonList ID="rblOrderByDescending" runat="server" RepeatDirection="Horizontal">
                    <asp:ListItem Value="false" Text="Ascending" />
                    <asp:ListItem Value="true" Text="Descending" />
                </asp:RadioButtonList>
                <asp:Label ID="lblDateInfo" runat="server" />
                <asp:Button ID="btnGenerate" runat="server" Text="Generate" OnClick="btnGenerate_Click" />
            </asp:Panel>
            <asp:Panel ID="pnlNoSelection" runat="server" Visible="false">
                <asp:Label ID="lblStartMessage" runat="server" Text="Choose a report from the list." />
            </asp:Panel>
            <asp:Repeater ID="rptErrors" runat="server">
                <ItemTemplate><div class="error"><%# Container.DataItem %></div></ItemTemplate>
            </asp:Repeater>
            <uc:ReportViewerWrapper ID="reportViewer" runat="server" />
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
