<%@ Application Inherits="eadviva.MvcApplication" Language="C#" %>
