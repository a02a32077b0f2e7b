<%@ Page Language="C#" AutoEventWireup="true" Inherits="SelsaRen.Updater.Web.Manifest" %>
