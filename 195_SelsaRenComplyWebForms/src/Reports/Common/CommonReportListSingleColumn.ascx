<%@ Control Language="C#" AutoEventWireup="true" Inherits="SelsaRen.Comply.Web.Reports.CommonReportListSingleColumn" %>
<%@ Register TagPrefix="uc" TagName="CommonReportListInCategory" Src="~/Reports/CommonReportListInCategory.ascx" %>
<div class="reportList">
    <asp:Repeater ID="rptrCategory" runat="server">
        <ItemTemplate>
            <uc:CommonReportListInCategory runat="server" Category='<%# Eval("category") %>' />
        </ItemTemplate>
    </asp:Repeater>
</div>
