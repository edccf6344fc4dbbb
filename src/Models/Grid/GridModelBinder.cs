/*
 * Binds GridSettings from jqGrid's query-string parameters _search, page, rows, sidx, sord and
 * filters. All parsing happens in one try block, so the first failure stops it. The catch then
 * substitutes defaults for page, sort order, filter and rows per page, while fields set before the
 * failure keep their values. Binding always reports success.
 */
using Microsoft.AspNetCore.Mvc.ModelBinding;
using Microsoft.Extensions.Logging;
using System.Text.Json;

namespace Sellerix.JqGrid.Models.Grid;

public class GridModelBinder : IModelBinder
{
    public Task BindModelAsync(ModelBindingContext bindingContext)
    {
        ArgumentNullException.ThrowIfNull(bindingContext);

        var logger = bindingContext.HttpContext.RequestServices.GetService(typeof(ILogger<GridModelBinder>)) as ILogger<GridModelBinder>;


        var settings = new GridSettings();
        try
        {
            var request = bindingContext.HttpContext.Request;

            var issearch = request.Query["_search"];
            settings.IsSearch = !string.IsNullOrEmpty(issearch) && bool.Parse(issearch);

            var page = request.Query["page"];
            settings.Page = string.IsNullOrEmpty(page) ? 1 : int.Parse(page);

            // Rows has no fallback: a missing or non-numeric value throws here. For example,
            // rows=abc ends with 30 rows, page 1, ascending order, no filter and a null
            // SortColumn.
            settings.RowsPerPage = ushort.Parse(request.Query["rows"]);

            settings.SortColumn = request.Query["sidx"];
            var order = request.Query["sord"];
            // Only the exact lowercase "asc" means ascending; any other non-empty value, such as
            // "ASC", sorts descending.
            settings.SortOrder =
                string.IsNullOrEmpty(order)
                    ? null
                    : order == "asc"
                        ? System.ComponentModel.ListSortDirection.Ascending
                        : System.ComponentModel.ListSortDirection.Descending;

            var filters = request.Query["filters"];
            var filterOptions = new JsonSerializerOptions();
            filterOptions.Converters.Add(new JsonStringEnumConverterEx<WhereOperation>());
            settings.Where = string.IsNullOrEmpty(filters) ? null : JsonSerializer.Deserialize<Filter>(filters, filterOptions);
        }
        catch (Exception e)
        {
            logger?.LogError(e.ToString());
            settings.Page = 1;
            settings.SortOrder = System.ComponentModel.ListSortDirection.Ascending;
            settings.Where = null;
            settings.RowsPerPage = 30;
        }

        bindingContext.Result = ModelBindingResult.Success(settings);
        return Task.CompletedTask;
    }
}
