/*
 * Starts the MVC site with one route, whose empty path falls to the Resumen action of Reportes.
 */
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;

namespace framework.web.caja
{
    public class MvcApplication : HttpApplication
    {
        protected void Application_Start()
        {
            RouteTable.Routes.MapRoute("Default", "{controller}/{action}/{id}",
                new { controller = "Reportes", action = "Resumen", id = UrlParameter.Optional });
        }
    }
}
