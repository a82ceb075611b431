/*
 * Configures Web API: attribute routes first, then a conventional api/{controller}/{id} fallback,
 * and indented JSON responses.
 */
using System.Collections.Generic;
using System.Web;
using System.Web.Http;

namespace SupplierManagement
{
    public static class WebApiConfig
    {
        public static void Register(HttpConfiguration config)
        {
            // Web API routes
            config.MapHttpAttributeRoutes();

            config.Routes.MapHttpRoute(
                name: "DefaultApi",
                routeTemplate: "api/{controller}/{id}",
                defaults: new { id = RouteParameter.Optional }
            );
            // With the XML formatter removed, responses are JSON even when the Accept header asks
            // for XML.
            config.Formatters.Remove(config.Formatters.XmlFormatter);
            config.Formatters.JsonFormatter.SerializerSettings.Formatting = Newtonsoft.Json.Formatting.Indented;
        }
    }
}
