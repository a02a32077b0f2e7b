<%@ Control Language="C#" AutoEventWireup="true" Inherits="SelsaRen.Comply.WebForms.Reports.CommonReportListInCategory" %>
<div class="category">
    <h3><%= CategoryName %></h3>
    <asp:Repeater ID="rptrReports" runat="server">
        <ItemTemplate>
            <div><a href='<%# ResolveUrl("~/Reports/Common/CommonReport.aspx?Report=" + Eval("Report")) %>'><%# HttpUtility.HtmlEncode(Eval("Title")) %></a></div>
        </ItemTemplate>
    </asp:Repeater>
</div>
