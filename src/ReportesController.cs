/*
 * Report pages are served here as one themed layout string per action, not as Razor views. The
 * constructor fills ViewBag with lists of JavaScript and CSS paths keyed by the lowercase action
 * name. Each action then sets only its title before building the layout from ViewData.
 */
using global.helper.Session;
using System.Collections.Generic;
using System.Web.Mvc;


namespace framework.web.caja.Controllers
{
    [SessionCheck]
    public class ReportesController : Controller
    {
        /// <summary>
        /// MVC creates a controller per request, so these dictionaries are rebuilt each time and
        /// are in ViewData before any action runs.
        /// </summary>
        public ReportesController()
        {
            // Each value is a List<string> of app-relative "~/" paths stored as object, so a
            // reader must cast it back. A new report needs both an entry here and a matching
            // action.
            ViewBag.DepFilesJs = new Dictionary<string, object>()
            {
                { "resumen", new List<string>() { "~/Content/Reportes/Resumen.js"} },
                { "reportes", new List<string>() { "~/Content/Reportes/Reportes.js" } },
                { "reporteestadocuenta", new List<string>() { "~/Content/Reportes/ReporteEstadoCuenta.js" } },
                { "reportemovcuentabancaria", new List<string>() { "~/Content/Reportes/ReporteMovCuentaBancaria.js" } },
                { "reportedocumentocancelado", new List<string>() { "~/Content/Reportes/ReporteDocumentoCancelado.js" } },
                { "reportedetallecobranza", new List<string>() { "~/Content/Reportes/ReporteDetalleCobranza.js" } },
                { "reporteletras", new List<string>() { "~/Content/Reportes/ReporteLetras.js" } },
            };

            // Only "resumen" and "reportes" have stylesheets. The other report keys are absent
            // from this dictionary rather than mapped to empty lists.
            ViewBag.DepFilesCss = new Dictionary<string, object>()
            {
                { "resumen", new List<string>() { "~/Content/Reportes/Resumen.css"} },
                { "reportes", new List<string>() { "~/Content/Reportes/Reportes.css" } },
            };
        }

        public ActionResult Resumen()
        {
            ViewBag.Title = "Resumen de Caja";

            // Returns the themed layout as a string built from ViewData, which carries the title
            // and dependency files set above, so ViewBag must be populated before this call.
            // Content sends the string as-is rather than resolving a Razor view, so no .cshtml
            // exists for these actions.
            return Content(domain.theme.Theme.GetViewLayoutTemplate(ViewData));
        }

        /// <summary>
        /// The title is the only per-action difference. The dependency lists come from the
        /// constructor, so this and the following actions share that data.
        /// </summary>
        public ActionResult Reportes()
        {
            ViewBag.Title = "Reportes";

            return Content(domain.theme.Theme.GetViewLayoutTemplate(ViewData));
        }

        public ActionResult ReporteEstadoCuenta()
        {
            ViewBag.Title = "Reporte estado de cuenta";

            return Content(domain.theme.Theme.GetViewLayoutTemplate(ViewData));
        }

        public ActionResult ReporteMovCuentaBancaria()
        {
            ViewBag.Title = "Reporte movimientos de cuenta bancaria";

            return Content(domain.theme.Theme.GetViewLayoutTemplate(ViewData));
        }

        public ActionResult ReporteDocumentoCancelado()
        {
            ViewBag.Title = "Reporte documentos cancelados";

            return Content(domain.theme.Theme.GetViewLayoutTemplate(ViewData));
        }

        public ActionResult ReporteDetalleCobranza()
        {
            ViewBag.Title = "Reporte detalle de cobranza";

            return Content(domain.theme.Theme.GetViewLayoutTemplate(ViewData));
        }

        public ActionResult ReporteLetras()
        {
            ViewBag.Title = "Reporte de letras";

            // Same pattern as the other actions. Its script is the "reportletras" entry, and it
            // has no CSS entry.
            return Content(domain.theme.Theme.GetViewLayoutTemplate(ViewData));
        }
    }
}
