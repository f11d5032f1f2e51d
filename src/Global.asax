<%@ Application Inherits="Fanat.Web.MvcApplication" Language="C#" %>
