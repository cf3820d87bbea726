using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Mvc;

namespace domain.theme
{
    /// <summary>
    /// Renders a page from the HTML files under the site's root: the view Views/{controller}/{view}.html
    /// inside the layout Themes/{themelayout}/{layoutTemplate}.html. A placeholder such as {{Title}}
    /// takes the ViewData value of that name, HTML-encoded; the layout also takes {{View}}, {{Css}} and
    /// {{Js}}, the page's files listed under the current action's name in DepFilesCss and DepFilesJs.
    /// </summary>
    public static class Theme
    {
        public static string GetLayoutTemplateWithView(ViewDataDictionary viewData, string themelayout, string layoutTemplate, string view)
        {
            var route = HttpContext.Current.Request.RequestContext.RouteData;
            string action = route.GetRequiredString("action").ToLowerInvariant();
            string page = Fill("~/Views/" + route.GetRequiredString("controller") + "/" + (view ?? action) + ".html", viewData, null);
            if (layoutTemplate == null)
            {
                return page;
            }
            var parts = new Dictionary<string, string>
            {
                { "View", page },
                { "Css", Tags(viewData, "DepFilesCss", action, "<link rel=\"stylesheet\" href=\"{0}\">\n") },
                { "Js", Tags(viewData, "DepFilesJs", action, "<script src=\"{0}\"></script>\n") },
            };
            return Fill("~/Themes/" + themelayout + "/" + layoutTemplate + ".html", viewData, parts);
        }

        /// <summary>
        /// A null view is the current action's; no theme is aceAdmin's page-sidebar; a theme with no
        /// layout gives the view alone.
        /// </summary>
        public static string GetViewLayoutTemplate(ViewDataDictionary viewData, string view = null, string themelayout = null, string layoutTemplate = null)
        {
            if (themelayout == null)
            {
                themelayout = "aceAdmin";
                layoutTemplate = "page-sidebar";
            }
            return GetLayoutTemplateWithView(viewData, themelayout, layoutTemplate, view);
        }

        private static string Fill(string path, ViewDataDictionary viewData, Dictionary<string, string> parts)
        {
            string template = File.ReadAllText(HttpContext.Current.Server.MapPath(path));
            return Regex.Replace(template, @"\{\{(\w+)\}\}", m => parts != null && parts.ContainsKey(m.Groups[1].Value)
                ? parts[m.Groups[1].Value]
                : HttpUtility.HtmlEncode(viewData[m.Groups[1].Value]));
        }

        private static string Tags(ViewDataDictionary viewData, string key, string action, string format)
        {
            var files = viewData[key] as IDictionary<string, object>;
            object list;
            if (files == null || !files.TryGetValue(action, out list))
            {
                return "";
            }
            return string.Concat(((IEnumerable<string>)list).Select(file => string.Format(format, VirtualPathUtility.ToAbsolute(file))));
        }
    }
}
