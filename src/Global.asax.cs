/*
 * Sets up the site at start: the database is migrated to the latest version when first used,
 * global filters are registered, and the default route is mapped.
 */
using System.Data.Entity;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using eadviva.Models;

namespace eadviva
{
    public class MvcApplication : HttpApplication
    {
        protected void Application_Start()
        {
            Database.SetInitializer(new MigrateDatabaseToLatestVersion<MyDb, Migrations.Configuration>());
            FilterConfig.RegisterGlobalFilters(GlobalFilters.Filters);
            RouteTable.Routes.MapRoute("Default", "{controller}/{action}/{id}",
                new { controller = "Home", action = "Index", id = UrlParameter.Optional });
        }
    }
}
