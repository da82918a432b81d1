<%@ Application Inherits="eadviva.MvcApplication" %>
