<%@ Page Language="C#" AutoEventWireup="true" Inherits="SelsaRen.Comply.WebForms.Default" %>
