/*
 * Serves the cash-desk process pages: income and expense movements, payment approval, bank
 * reconciliation, bills of exchange, and customer and pending-invoice lookups. Each action puts a
 * title and sometimes a filter condition or type code into ViewBag, then returns the HTML that
 * Theme builds from ViewData as plain content. The constructor fills a shared map of page scripts
 * before any action runs. Income and expense actions pass the same data with a different type code
 * and render the same views, so changes to one pair usually belong in the other.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using domain.theme;
using global.helper.Session;

namespace framework.web.caja.Controllers
{
    [SessionCheck]
    public class ProcesosController : Controller
    {
        public ProcesosController()
        {
            // Keys are lowercase action names mapped to lists of script paths. Only the four
            // actions listed here get entries; adding a script for another page needs a new key
            // here.
            ViewBag.DepFilesJs = new Dictionary<string, dynamic>()
            {
                {"aprobarpago", new List<string> {
                    "~/Content/Procesos/AprobarPago.js",
                }},
                {"conciliacionbancaria", new List<string>
                {
                    "~/Content/Procesos/ConciliacionBancaria.js",
                }},
                {"generacionletra", new List<string>
                {
                    "~/Content/Procesos/GeneracionLetra.js",
                }},
                {"nuevaletra", new List<string>
                {
                    "~/Content/Procesos/NuevaLetra.js",
                }}
            };
        }
        public ActionResult MovimientoIngreso()
        {
            ViewBag.Title = "Movimientos de ingreso";
            // 'I' and 'E' are the only difference between the income and expense listings; both
            // render the shared "movimiento" view.
            ViewBag.COD_TIPO = 'I';
            return Content(Theme.GetLayoutTemplateWithView(ViewData, "aceAdmin", "page-sidebar", "movimiento"));
        }
        public ActionResult MovimientoEgreso()
        {
            ViewBag.Title = "Movimientos de egreso";
            ViewBag.COD_TIPO = 'E';
            return Content(Theme.GetLayoutTemplateWithView(ViewData, "aceAdmin", "page-sidebar", "movimiento"));
        }
        public ActionResult NuevoMovimientoIngreso(string id, string action = "")
        {
            ViewBag.Title = "Nuevo movimiento ingreso";
            ViewBag.COD_TIPO = 'I';
            // The route's own action name hides a query string's action from the parameter, so the
            // value is read from the posted form, then the query string.
            action = Request.Form["action"] ?? Request.QueryString["action"] ?? "";
            ViewBag.EDITAR = action;
            // Without an id the page is a blank new-movement form. With one, the view gets a
            // filter for that movement in the company held in the session, so the session must
            // contain SESSION_EMPRESA or ToString throws.
            if (id != null)
            {
                ViewBag.Title = "Editar movimiento ingreso";
                // Doubling single quotes keeps the id inside the SQL literal: an id of A'1 gives
                // C_MOVIMIENTO = 'A''1'.
                ViewBag.Condition = string.Format("C_MOVIMIENTO = '{0}' AND C_EMPRESA = '{1}'", id.Replace("'", "''"), Session["SESSION_EMPRESA"].ToString());
            }
            string layoutTemplate = "page-sidebar";
            // The match is case-sensitive, so only exactly "editar" selects the bare "empty"
            // layout; "Editar" or any other value keeps the sidebar page.
            if (action.Equals("editar"))
            {
                layoutTemplate = "empty";
            }
            return Content(Theme.GetLayoutTemplateWithView(ViewData, "aceAdmin", layoutTemplate, "nuevomovimiento"));
        }
        public ActionResult NuevoMovimientoEgreso(string id, string action = "")
        {
            ViewBag.Title = "Nuevo movimiento egreso";
            ViewBag.COD_TIPO = 'E';
            // As in the income action, the form or query string value replaces the bound
            // parameter.
            action = Request.Form["action"] ?? Request.QueryString["action"] ?? "";
            ViewBag.EDITAR = action;
            if (id != null)
            {
                ViewBag.Title = "Editar movimiento egreso";
                ViewBag.Condition = string.Format("C_MOVIMIENTO = '{0}' AND C_EMPRESA = '{1}'", id.Replace("'", "''"), Session["SESSION_EMPRESA"].ToString());
            }
            string layoutTemplate = "page-sidebar";
            if (action.Equals("editar"))
            {
                layoutTemplate = "empty";
            }
            return Content(Theme.GetLayoutTemplateWithView(ViewData, "aceAdmin", layoutTemplate, "nuevomovimiento"));
        }
        public ActionResult DetalleMovimiento()
        {
            // Passes no view name and no layout template, unlike the full pages that ask for
            // "page-sidebar".
            return Content(Theme.GetViewLayoutTemplate(ViewData, null, themelayout:"aceAdmin"));
        }

        public ActionResult AprobarPago()
        {
            ViewBag.Title = "Aprobar pagos";
            return Content(Theme.GetViewLayoutTemplate(ViewData, null, themelayout: "aceAdmin", layoutTemplate:"page-sidebar"));
        }

        public ActionResult ConciliacionBancaria()
        {
            ViewBag.Title = "Conciliación bancaria";
            return Content(Theme.GetViewLayoutTemplate(ViewData, null, themelayout: "aceAdmin", layoutTemplate: "page-sidebar"));
        }

        public ActionResult GeneracionLetra()
        {
            ViewBag.Title = "Generación de letras";
            return Content(Theme.GetViewLayoutTemplate(ViewData, null, themelayout: "aceAdmin", layoutTemplate: "page-sidebar"));
        }

        public ActionResult NuevaLetra(string id)
        {
            ViewBag.Title = "Nueva letra";
            // Same filter pattern as the movement editors but keyed on C_LETRA. There is no action
            // switch, so the sidebar layout is always used.
            if (id != null)
            {
                ViewBag.Title = "Editar letra";
                ViewBag.Condition = string.Format("C_LETRA = '{0}' AND C_EMPRESA = '{1}'", id.Replace("'", "''"), Session["SESSION_EMPRESA"].ToString());
            }
            return Content(Theme.GetViewLayoutTemplate(ViewData, null, themelayout: "aceAdmin", layoutTemplate: "page-sidebar"));
        }



        /// <summary>
        /// The attribute limits both lookup actions to GET; other verbs do not reach them.
        /// </summary>
        [HttpGet]
        public ActionResult BusquedaCliente()
        {
            return Content(Theme.GetViewLayoutTemplate(ViewData, null, themelayout: "aceAdmin"));
        }

        [HttpGet]
        public ActionResult BusquedaFacturaPendiente()
        {
            return Content(Theme.GetViewLayoutTemplate(ViewData, null, themelayout: "aceAdmin"));
        }

    }
}
