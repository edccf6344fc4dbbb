/*
 * Checks the IQueryable helpers behind the grid. GridQuery applies a search's rules joined by AND
 * or OR and then sorts. Where builds one condition from a column path, a text value and an
 * operator. OrderBy is checked with its fallbacks. The four Items are chosen so each operator, the
 * nullable Stock and the nested Address.City each select a distinct subset.
 */
using System.ComponentModel;
using Sellerix.JqGrid.Extensions;
using Sellerix.JqGrid.Models.Grid;
using Xunit;

namespace Sellerix.JqGrid.Tests;

/// <summary>
/// Also used by the model tests for enum and dictionary-key columns.
/// </summary>
public enum Color { Red, Green, Blue }

public class Address
{
    public string City { get; set; } = "";
}

public class Item
{
    public int Id { get; set; }
    public string Name { get; set; } = "";
    public decimal Price { get; set; }
    public Color Color { get; set; }
    /// <summary>
    /// Nullable so IsNull and IsNotNull have rows to tell apart: banana leaves it null.
    /// </summary>
    public int? Stock { get; set; }
    /// <summary>
    /// Nested so filters and sorts can follow a dotted path such as Address.City.
    /// </summary>
    public Address Address { get; set; } = new();
}

public class LinqExtensionsTests
{
    /// <summary>
    /// Shared with the controller extension tests, which page through these same four rows.
    /// </summary>
    public static readonly Item[] Items =
    {
        new() { Id = 1, Name = "apple", Price = 1.5m, Color = Color.Red, Stock = 5, Address = new() { City = "Oslo" } },
        new() { Id = 2, Name = "banana", Price = 0.5m, Color = Color.Green, Address = new() { City = "Bergen" } },
        new() { Id = 3, Name = "cherry", Price = 3m, Color = Color.Red, Stock = 0, Address = new() { City = "Alta" } },
        new() { Id = 4, Name = "date", Price = 2m, Color = Color.Blue, Stock = 2, Address = new() { City = "Oslo" } },
    };

    private static int[] Ids(IQueryable<Item> query) => query.Select(item => item.Id).ToArray();

    /// <summary>
    /// Sorting by Price ascending fixes the order of the filtered rows in each search.
    /// </summary>
    private static GridSettings Search(string groupOp, params Rule[] rules) => new()
    {
        IsSearch = true, SortColumn = "Price", SortOrder = ListSortDirection.Ascending,
        Where = new Filter { groupOp = groupOp, rules = rules }
    };

    [Fact]
    public void GridQuery_filters_with_AND_or_OR_then_sorts()
    {
        var cn = new Rule { field = "Name", op = WhereOperation.Contains, data = "a" };
        var red = new Rule { field = "Color", op = WhereOperation.Equal, data = "Red" };
        // Prices of at least 1.5 match items 1, 3 and 4, and "cn a" matches 1, 2 and 4. OR covers
        // all four, sorted by price 0.5, 1.5, 2, 3 into 2, 1, 4, 3.
        var expensive = new Rule { field = "Price", op = WhereOperation.GreaterOrEquals, data = "1.5" };

        // AND: Red matches 1 and 3, price matches 1, 3 and 4; the overlap, sorted by price 1.5 and
        // 3, is 1, 3.
        Assert.Equal(new[] { 1, 3 }, Ids(Items.AsQueryable().GridQuery(Search("AND", red, expensive), "Id", ListSortDirection.Descending)));
        // A row that matches both rules appears once.
        Assert.Equal(new[] { 2, 1, 4, 3 }, Ids(Items.AsQueryable().GridQuery(Search("OR", cn, expensive), "Id", ListSortDirection.Descending)));
        // Without a search or a sort column, the defaults apply: Id descending.
        Assert.Equal(new[] { 4, 3, 2, 1 }, Ids(Items.AsQueryable().GridQuery(new GridSettings(), "Id", ListSortDirection.Descending)));
        // A search flag without filters leaves the rows unfiltered.
        Assert.Equal(new[] { 4, 3, 2, 1 }, Ids(Items.AsQueryable().GridQuery(new GridSettings { IsSearch = true }, "Id", ListSortDirection.Descending)));
    }

    /// <summary>
    /// Values arrive as text and are converted to the column's type, e.g. "2" for Id or "Red" for
    /// the enum. In and NotIn take comma lists, and an empty column name leaves every row. Expected
    /// Ids are in source order because Where only filters.
    /// </summary>
    [Theory]
    [InlineData("Id", WhereOperation.Equal, "2", new[] { 2 })]
    [InlineData("Id", WhereOperation.NotEqual, "2", new[] { 1, 3, 4 })]
    [InlineData("Id", WhereOperation.Less, "2", new[] { 1 })]
    [InlineData("Id", WhereOperation.LessOrEquals, "2", new[] { 1, 2 })]
    [InlineData("Id", WhereOperation.Greater, "3", new[] { 4 })]
    [InlineData("Price", WhereOperation.GreaterOrEquals, "2", new[] { 3, 4 })]
    [InlineData("Name", WhereOperation.Contains, "an", new[] { 2 })]
    [InlineData("Name", WhereOperation.NotContains, "an", new[] { 1, 3, 4 })]
    [InlineData("Name", WhereOperation.BeginWith, "ch", new[] { 3 })]
    [InlineData("Name", WhereOperation.DoesNotBeginWith, "ch", new[] { 1, 2, 4 })]
    [InlineData("Name", WhereOperation.EndWith, "e", new[] { 1, 4 })]
    [InlineData("Name", WhereOperation.DoesNotEndWith, "e", new[] { 2, 3 })]
    [InlineData("Color", WhereOperation.NotEqual, "Red", new[] { 2, 4 })]
    [InlineData("Stock", WhereOperation.Greater, "1", new[] { 1, 4 })]
    [InlineData("Stock", WhereOperation.IsNull, "", new[] { 2 })]
    [InlineData("Stock", WhereOperation.IsNotNull, "", new[] { 1, 3, 4 })]
    [InlineData("Color", WhereOperation.In, "Red,Blue", new[] { 1, 3, 4 })]
    [InlineData("Id", WhereOperation.NotIn, "1,2", new[] { 3, 4 })]
    [InlineData("Address.City", WhereOperation.Equal, "Oslo", new[] { 1, 4 })]
    [InlineData("", WhereOperation.Equal, "x", new[] { 1, 2, 3, 4 })]
    public void Where_applies_each_operation(string column, WhereOperation operation, string value, int[] expected)
    {
        Assert.Equal(expected, Ids(Items.AsQueryable().Where(column, value, operation)));
    }

    [Fact]
    public void Where_rejects_values_and_operations_it_cannot_apply()
    {
        // Text that does not parse as the column type throws FormatException; an unknown enum name
        // throws ArgumentException.
        Assert.Throws<FormatException>(() => Items.AsQueryable().Where("Id", "abc", WhereOperation.Equal));
        Assert.Throws<ArgumentException>(() => Items.AsQueryable().Where("Color", "Purple", WhereOperation.Equal));
    }

    [Fact]
    public void OrderBy_follows_a_dotted_path_and_falls_back_to_the_defaults()
    {
        // Cities sort Alta, Bergen, Oslo, Oslo, and the Oslo tie comes out as item 1 then item 4.
        Assert.Equal(new[] { 3, 2, 1, 4 }, Ids(Items.AsQueryable().OrderBy("Address.City", "Id", ListSortDirection.Ascending)));
        // A null column and null direction fall back to the default column Id and to descending.
        Assert.Equal(new[] { 4, 3, 2, 1 }, Ids(Items.AsQueryable().OrderBy(null, "Id", null)));
        // An empty column also falls back, and the fourth argument sets the default direction to
        // ascending.
        Assert.Equal(new[] { 1, 2, 3, 4 }, Ids(Items.AsQueryable().OrderBy("", "Id", null, ListSortDirection.Ascending)));
        // A name that is no property throws instead of falling back.
        Assert.Throws<ArgumentException>(() => Items.AsQueryable().OrderBy("Missing", "Id", null));
    }
}
