<%@ Application Inherits="framework.web.caja.MvcApplication" %>
