<%-- Stand-in for the sign-in service, which these machines lack: it only asks for the company code. --%>
<%@ WebHandler Language="C#" Class="SignIn" %>
using System.Web;
using System.Web.SessionState;

public class SignIn : IHttpHandler, IRequiresSessionState
{
    public bool IsReusable { get { return false; } }

    public void ProcessRequest(HttpContext context)
    {
        string empresa = context.Request.Form["empresa"];
        if (!string.IsNullOrEmpty(empresa))
        {
            context.Session["SESSION_EMPRESA"] = empresa;
            context.Response.Redirect(context.Request.QueryString["ReturnUrl"] ?? context.Request.ApplicationPath);
            return;
        }
        context.Response.ContentType = "text/html";
        context.Response.Write("<!DOCTYPE html>\n<title>Iniciar sesión</title>\n<form method=\"post\">Empresa <input name=\"empresa\"> <button>Entrar</button></form>\n");
    }
}
