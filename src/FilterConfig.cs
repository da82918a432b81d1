/*
 * Registers HandleErrorAttribute as a global filter for every MVC action.
 */
using System.Web;
using System.Web.Mvc;

namespace eadviva
{
    public class FilterConfig
    {
        public static void RegisterGlobalFilters(GlobalFilterCollection filters)
        {
            filters.Add(new HandleErrorAttribute());
        }
    }
}
