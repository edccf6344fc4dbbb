/*
 * Returns jqGrid row data as JSON from an MVC controller: both overloads wrap their input, a
 * paginator or a plain list, in JsonJqGrid and serialize it with the options built below.
 */
using Microsoft.AspNetCore.Mvc;
using Sellerix.JqGrid.Models;
using Sellerix.Paginator;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Sellerix.JqGrid.Extensions
{
    public static class ControllerExtensions
    {
        public static JsonResult JqGridJsonResult<TJqModel>(this Controller controller, IPaginator<TJqModel> paginator)
        {
            return controller.Json(new JsonJqGrid<TJqModel>(paginator), GetJsonSerializerOptions());
        }

        public static JsonResult JqGridJsonResult<TJqModel>(this Controller controller, IList<TJqModel> rows)
        {
            return controller.Json(new JsonJqGrid<TJqModel>(rows), GetJsonSerializerOptions());
        }


        /// <summary>
        /// Builds new options on every call, with camelCase property names and enums written by
        /// name rather than by number.
        /// </summary>
        private static JsonSerializerOptions GetJsonSerializerOptions()
        {
            return new JsonSerializerOptions
            {
                PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
                Converters =
                {
                    new JsonStringEnumConverter()
                }
            };
        }
    }
}
