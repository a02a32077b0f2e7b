<%@ Control Language="C#" AutoEventWireup="true" Inherits="SelsaRen.Comply.WebForms.Reports.Custom.DisplaySelector" %>
<input type="hidden" id="hdnDisplayColumns" runat="server" />
