<%@ Control Language="C#" AutoEventWireup="true" Inherits="SelsaRen.Comply.WebForms.Reports.Common.OperationFilter" %>
<asp:TreeView ID="operationsTreeView" runat="server" ShowCheckBoxes="Leaf" OnTreeNodeCheckChanged="operationsTreeView_TreeNodeCheckChanged" />
