<%@ Application Codebehind="Global.asax.cs" Inherits="CALVONO.Consumer.Mobile.MvcApplication" Language="C#" %>
