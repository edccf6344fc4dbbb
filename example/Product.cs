/*
 * Sample row type for the example grid: each property marked GridData becomes a column, Id is the
 * key column, Name carries a display label, and Supplier stays out of the grid.
 */
using System.ComponentModel.DataAnnotations;
using Sellerix.JqGrid.Models;

namespace Sellerix.JqGrid.Example;

public enum Category
{
    Fruit,
    Vegetable,
    Dairy
}

public class Product
{
    [GridData(Key = true)] public int Id { get; set; }

    [GridData, Display(Name = "Product name")] public string Name { get; set; } = "";

    [GridData] public decimal Price { get; set; }

    [GridData] public Category Category { get; set; }

    [GridData] public string[] Tags { get; set; } = Array.Empty<string>();

    /// <summary>
    /// Not a grid column: it has no [GridData].
    /// </summary>
    public string Supplier { get; set; } = "";
}
