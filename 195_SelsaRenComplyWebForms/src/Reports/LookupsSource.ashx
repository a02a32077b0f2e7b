<%@ WebHandler Language="C#" Class="SelsaRen.Comply.WebForms.Reports.LookupsSource" %>
