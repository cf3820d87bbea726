using System.Web.Mvc;

namespace global.helper.Session
{
    /// <summary>
    /// Runs the action only for a signed-in company (SESSION_EMPRESA in the session); otherwise the
    /// answer is 401, which forms authentication turns into a redirect to the sign-in.
    /// </summary>
    public class SessionCheckAttribute : ActionFilterAttribute
    {
        public override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            if (filterContext.HttpContext.Session["SESSION_EMPRESA"] == null)
            {
                filterContext.Result = new HttpUnauthorizedResult();
            }
        }
    }
}
