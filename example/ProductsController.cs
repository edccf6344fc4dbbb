/*
 * Serves a small jqGrid demo over an in-memory product list under the products route. Index
 * returns an HTML page with the grid's styles and scripts and an empty table whose id matches the
 * grid id. Grid returns the column description as JSON. Data answers the grid's paging, sorting
 * and search requests from the same list, and All returns every product as a single page.
 */
using System.ComponentModel;
using System.Text;
using Microsoft.AspNetCore.Mvc;
using Sellerix.JqGrid.Extensions;
using Sellerix.JqGrid.Models;
using Sellerix.JqGrid.Models.Grid;
using Sellerix.Paginator;

namespace Sellerix.JqGrid.Example;

[Route("products")]
public class ProductsController : Controller
{
    private static readonly List<Product> Products = new()
    {
        new() { Id = 1, Name = "Apple", Price = 1.20m, Category = Category.Fruit, Tags = new[] { "red", "sweet" }, Supplier = "North Farm" },
        new() { Id = 2, Name = "Banana", Price = 0.80m, Category = Category.Fruit, Tags = new[] { "yellow" }, Supplier = "South Farm" },
        new() { Id = 3, Name = "Carrot", Price = 0.50m, Category = Category.Vegetable, Tags = new[] { "orange" }, Supplier = "North Farm" },
        new() { Id = 4, Name = "Cheese", Price = 7.90m, Category = Category.Dairy, Tags = new[] { "aged" }, Supplier = "Valley Dairy" },
        new() { Id = 5, Name = "Potato", Price = 0.40m, Category = Category.Vegetable, Tags = Array.Empty<string>(), Supplier = "South Farm" },
        new() { Id = 6, Name = "Yogurt", Price = 1.50m, Category = Category.Dairy, Tags = new[] { "fresh", "plain" }, Supplier = "Valley Dairy" },
    };

    [HttpGet("data")]
    public JsonResult Data(GridSettings grid)
    {
        // Filters and sorts as the request asks; when the request names no sort, the rows fall
        // back to Id descending.
        var query = Products.AsQueryable().GridQuery(grid, "Id", ListSortDirection.Descending);
        // The paginator counts the filtered rows and keeps only the requested page, e.g. 6 rows at
        // 2 per page give (6 + 2 - 1) / 2 = 3 pages.
        return this.JqGridJsonResult(new Paginator<Product>(query, grid.Page, grid.RowsPerPage));
    }

    [HttpGet("all")]
    public JsonResult All()
    {
        return this.JqGridJsonResult(Products);
    }

    [HttpGet("grid")]
    public JsonResult Grid()
    {
        // Arguments, in the order the model tests read them: grid id, data URL, page 1, total row
        // count, 2 rows per page, sort column Id.
        return Json(new JqWebGridModel<Product>("products", "/products/data", 1, Products.Count, 2, "Id"));
    }

    [HttpGet("")]
    public ContentResult Index()
    {
        var html = new StringBuilder("<!DOCTYPE html>\n<html>\n<head>\n<title>Products</title>\n")
            .SetJqGridStyles()
            .SetJqGridScripts()
            .SetCustomTypeScripts()
            .AppendLine("</head>\n<body>\n<table id=\"products\"></table>\n</body>\n</html>");
        return Content(html.ToString(), "text/html");
    }
}
