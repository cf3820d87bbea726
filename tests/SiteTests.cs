using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

namespace framework.web.caja.Tests
{
    /// <summary>The site as ./start.sh serves it, asked as a browser would.</summary>
    public class SiteTests
    {
        /// <summary>
        /// With followRedirects false, a test sees the 302 and reads its Location itself instead of
        /// landing on the target page.
        /// </summary>
        static HttpClient Browser(bool followRedirects = true) =>
            new HttpClient(new HttpClientHandler { AllowAutoRedirect = followRedirects }) { BaseAddress = new Uri("http://127.0.0.1:8080") };

        /// <summary>
        /// returnUrl is added as a query string, such as "?ReturnUrl=%2fProcesos%2fAprobarPago",
        /// and the form carries only empresa.
        /// </summary>
        static HttpResponseMessage SignIn(HttpClient browser, string empresa, string returnUrl = "") =>
            browser.PostAsync("/stubs/SignIn.ashx" + returnUrl, new FormUrlEncodedContent(new Dictionary<string, string> { { "empresa", empresa } })).Result;

        /// <summary>
        /// The session cookie from the sign-in stays in this client, so later requests count as
        /// that company.
        /// </summary>
        static HttpClient SignedIn(string empresa)
        {
            var browser = Browser();
            SignIn(browser, empresa);
            return browser;
        }

        /// <summary>The page, once each script and stylesheet it names is found to be served.</summary>
        static string Page(HttpClient browser, string path, HttpContent form = null)
        {
            // With no form the page is fetched with GET; with a form it is POSTed.
            var response = form == null ? browser.GetAsync(path).Result : browser.PostAsync(path, form).Result;
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            string page = response.Content.ReadAsStringAsync().Result;
            // The pattern catches src="..." and an href written right after rel="stylesheet". For
            // example, <link rel="stylesheet" href="/Content/Reportes/Resumen.css"> yields
            // /Content/Reportes/Resumen.css.
            foreach (Match file in Regex.Matches(page, "(?:src|stylesheet\" href)=\"([^\"]+)\""))
            {
                Assert.Equal(HttpStatusCode.OK, browser.GetAsync(file.Groups[1].Value).Result.StatusCode);
            }
            return page;
        }

        [Fact]
        public void PageWithoutSignInRedirectsToSignIn()
        {
            // Without a session the 401 becomes a redirect to the sign-in, carrying the requested
            // path URL-encoded.
            var response = Browser(false).GetAsync("/Procesos/AprobarPago").Result;
            Assert.Equal(HttpStatusCode.Found, response.StatusCode);
            Assert.Equal("/stubs/SignIn.ashx?ReturnUrl=%2fProcesos%2fAprobarPago", response.Headers.Location.OriginalString);
        }

        [Fact]
        public void SignInLeadsBackToReturnUrl()
        {
            var browser = Browser(false);
            // The redirect is not followed, so its Location can be compared before the page is
            // requested with the new cookie.
            var response = SignIn(browser, "01", "?ReturnUrl=%2fProcesos%2fAprobarPago");
            Assert.Equal("/Procesos/AprobarPago", response.Headers.Location.OriginalString);
            Assert.Contains("<h1>Aprobar pagos</h1>", Page(browser, "/Procesos/AprobarPago"));
        }

        [Fact]
        public void EmptyEmpresaSignsNobodyIn()
        {
            var browser = Browser(false);
            // An empty empresa gets the sign-in form back and no session, so the next page still
            // redirects.
            Assert.Contains("name=\"empresa\"", SignIn(browser, "").Content.ReadAsStringAsync().Result);
            Assert.Equal(HttpStatusCode.Found, browser.GetAsync("/Reportes/Resumen").Result.StatusCode);
        }

        [Fact]
        public void ReportesPagesHaveTheirTitleScriptAndStylesheet()
        {
            var browser = SignedIn("01");
            // "/" goes through the default route to Reportes/Resumen.
            Assert.Contains("<title>Resumen de Caja</title>", Page(browser, "/"));
            var titles = new Dictionary<string, string>
            {
                { "Resumen", "Resumen de Caja" },
                { "Reportes", "Reportes" },
                { "ReporteEstadoCuenta", "Reporte estado de cuenta" },
                { "ReporteMovCuentaBancaria", "Reporte movimientos de cuenta bancaria" },
                { "ReporteDocumentoCancelado", "Reporte documentos cancelados" },
                { "ReporteDetalleCobranza", "Reporte detalle de cobranza" },
                { "ReporteLetras", "Reporte de letras" },
            };
            foreach (var action in titles)
            {
                string page = Page(browser, "/Reportes/" + action.Key);
                Assert.Contains("<h1>" + action.Value + "</h1>", page);
                // The div id is the action name in lower case, for example "reportefletras" style
                // names like reporteletras.
                Assert.Contains("<div id=\"" + action.Key.ToLowerInvariant() + "\">", page);
                Assert.Contains("<script src=\"/Content/Reportes/" + action.Key + ".js\">", page);
                // Comparing the boolean checks both sides: only Resumen and Reportes link a
                // stylesheet, and the other pages must not.
                Assert.Equal(action.Key == "Resumen" || action.Key == "Reportes", page.Contains("<link rel=\"stylesheet\" href=\"/Content/Reportes/" + action.Key + ".css\">"));
            }
        }

        [Fact]
        public void MovimientosShareOneViewByType()
        {
            var browser = SignedIn("01");
            Assert.Contains("<div id=\"movimiento\" data-cod-tipo=\"I\">", Page(browser, "/Procesos/MovimientoIngreso"));
            Assert.Contains("<div id=\"movimiento\" data-cod-tipo=\"E\">", Page(browser, "/Procesos/MovimientoEgreso"));
        }

        [Fact]
        public void NuevoMovimientoEditsOnlyTheSignedInCompany()
        {
            var browser = SignedIn("02");
            string page = Page(browser, "/Procesos/NuevoMovimientoIngreso");
            Assert.Contains("<h1>Nuevo movimiento ingreso</h1>", page);
            // With no id in the path, the editar flag and the condition are both empty.
            Assert.Contains("data-cod-tipo=\"I\" data-editar=\"\"", page);
            Assert.Contains("data-condition=\"\"", page);
            page = Page(browser, "/Procesos/NuevoMovimientoEgreso/O'B");
            Assert.Contains("<h1>Editar movimiento egreso</h1>", page);
            // The id O'B is quoted with its quote doubled, then HTML-encoded, so ' becomes &#39;.
            // The company 02 comes from the session, not the URL.
            Assert.Contains("data-condition=\"C_MOVIMIENTO = &#39;O&#39;&#39;B&#39; AND C_EMPRESA = &#39;02&#39;\"", page);
            page = Page(browser, "/Procesos/NuevoMovimientoIngreso/7", new FormUrlEncodedContent(new Dictionary<string, string> { { "action", "editar" } }));
            // Posting action=editar returns the view without the layout, so the body starts at the
            // div and has no <nav>.
            Assert.StartsWith("<div id=\"nuevomovimiento\" data-cod-tipo=\"I\" data-editar=\"editar\"", page);
            Assert.DoesNotContain("<nav>", page);
            // The same flag given in the query string gives the same bare view.
            Assert.StartsWith("<div id=\"nuevomovimiento\" data-cod-tipo=\"E\" data-editar=\"editar\"", Page(browser, "/Procesos/NuevoMovimientoEgreso/7?action=editar"));
        }

        [Fact]
        public void ProcesosPagesHaveTheirTitleAndScript()
        {
            var browser = SignedIn("01");
            // HTML encoding turns ó in the title into &#243;.
            Assert.Contains("<title>Conciliaci&#243;n bancaria</title>", Page(browser, "/Procesos/ConciliacionBancaria"));
            Assert.Contains("<script src=\"/Content/Procesos/GeneracionLetra.js\">", Page(browser, "/Procesos/GeneracionLetra"));
            string page = Page(browser, "/Procesos/NuevaLetra");
            Assert.Contains("<h1>Nueva letra</h1>", page);
            Assert.Contains("<script src=\"/Content/Procesos/NuevaLetra.js\">", page);
            Assert.Contains("<div id=\"nuevaletra\" data-condition=\"C_LETRA = &#39;L1&#39; AND C_EMPRESA = &#39;01&#39;\">", Page(browser, "/Procesos/NuevaLetra/L1"));
        }

        [Fact]
        public void LookupsAndDetailRenderTheViewAlone()
        {
            var browser = SignedIn("01");
            foreach (string action in new[] { "DetalleMovimiento", "BusquedaCliente", "BusquedaFacturaPendiente" })
            {
                // These actions render the view alone, so the whole body is an empty div with the
                // lower-cased id and a trailing newline.
                Assert.Equal("<div id=\"" + action.ToLowerInvariant() + "\"></div>\n", Page(browser, "/Procesos/" + action));
            }
            // A POST to the lookup is expected to find no page.
            Assert.Equal(HttpStatusCode.NotFound, browser.PostAsync("/Procesos/BusquedaCliente", null).Result.StatusCode);
        }
    }
}
