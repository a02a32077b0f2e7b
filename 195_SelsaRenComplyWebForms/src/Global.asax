<%@ Application Language="C#" Inherits="SelsaRen.Comply.WebForms.Global" %>
