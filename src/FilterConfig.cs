/*
 * Adds MVC's HandleErrorAttribute to the global filters for unhandled action exceptions.
 */
using System.Web;
using System.Web.Mvc;

namespace SupplierManagement
{
    public class FilterConfig
    {
        public static void RegisterGlobalFilters(GlobalFilterCollection filters)
        {
            filters.Add(new HandleErrorAttribute());
        }
    }
}
