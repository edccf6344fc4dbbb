/*
 * Drives the GridSettings model binder against raw query strings and checks the settings it
 * yields, including defaults for missing values and the fallback used when a request is partial or
 * invalid. Also checks the converter that maps jqGrid operator codes to WhereOperation in both
 * directions.
 */
using System.ComponentModel;
using System.Reflection;
using System.Text.Json;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.ModelBinding;
using Microsoft.Extensions.DependencyInjection;
using Sellerix.JqGrid.Models.Grid;
using Xunit;

namespace Sellerix.JqGrid.Tests;

public class GridModelBinderTests
{
    // The binder is found as MVC finds it, through GridSettings' [ModelBinder] attribute.
    private static async Task<GridSettings> Bind(string query)
    {
        var binderType = typeof(GridSettings).GetCustomAttribute<ModelBinderAttribute>()!.BinderType!;
        var httpContext = new DefaultHttpContext { RequestServices = new ServiceCollection().BuildServiceProvider() };
        httpContext.Request.QueryString = new QueryString(query);
        var context = new DefaultModelBindingContext { ActionContext = new ActionContext { HttpContext = httpContext } };

        await ((IModelBinder)Activator.CreateInstance(binderType)!).BindModelAsync(context);

        // Every query here, including invalid ones, is expected to yield a model rather than a
        // failed binding.
        Assert.True(context.Result.IsModelSet);
        return (GridSettings)context.Result.Model!;
    }

    /// <summary>
    /// Escapes the JSON so its braces, quotes and colons travel as one query parameter value.
    /// </summary>
    private static string Filters(string json) => "&filters=" + Uri.EscapeDataString(json);

    [Fact]
    public async Task Reads_a_jqGrid_search_request()
    {
        // Lowercase "asc" is read as ascending; the next test shows "ASC" in capitals is not.
        var settings = await Bind("?_search=true&page=2&rows=10&sidx=Name&sord=asc" +
                                  Filters("{\"groupOp\":\"AND\",\"rules\":[{\"field\":\"Name\",\"op\":\"cn\",\"data\":\"a\"}]}"));

        Assert.True(settings.IsSearch);
        Assert.Equal(2, settings.Page);
        Assert.Equal(10, settings.RowsPerPage);
        Assert.Equal("Name", settings.SortColumn);
        Assert.Equal(ListSortDirection.Ascending, settings.SortOrder);
        Assert.Equal("AND", settings.Where.groupOp);
        var rule = Assert.Single(settings.Where.rules!);
        // The operator code "cn" in the filters arrives as WhereOperation.Contains.
        Assert.Equal(("Name", WhereOperation.Contains, "a"), (rule.field, rule.op, rule.data));
    }

    [Fact]
    public async Task Missing_parameters_take_defaults_and_bad_ones_the_fallback()
    {
        // Rows present but page missing: page defaults to 1, uppercase ASC leaves the order
        // descending, and without _search no filters are set.
        var plain = await Bind("?rows=5&sord=ASC");
        Assert.False(plain.IsSearch);
        Assert.Equal(1, plain.Page);
        Assert.Equal(ListSortDirection.Descending, plain.SortOrder);
        Assert.Null(plain.Where);

        // The first query gives a page without rows, and the second has the unknown operator "xx".
        // Each is expected to end at page 1, 30 rows, ascending, with no filters. Since both ask
        // for desc, ascending can only come from the fallback.
        foreach (var query in new[] { "?page=3&sord=desc",
                     "?page=3&rows=5&sord=desc" + Filters("{\"groupOp\":\"AND\",\"rules\":[{\"field\":\"Id\",\"op\":\"xx\",\"data\":\"1\"}]}") })
        {
            var fallback = await Bind(query);
            Assert.Equal((1, (ushort)30, ListSortDirection.Ascending), (fallback.Page, fallback.RowsPerPage, fallback.SortOrder));
            Assert.Null(fallback.Where);
        }
    }

    [Fact]
    public void Converter_reads_and_writes_the_operator_codes()
    {
        // Only this converter is registered, so these calls exercise its two lookup tables alone.
        var options = new JsonSerializerOptions { Converters = { new JsonStringEnumConverterEx<WhereOperation>() } };

        Assert.Equal(WhereOperation.DoesNotEndWith, JsonSerializer.Deserialize<WhereOperation>("\"en\"", options));
        Assert.Equal("\"nc\"", JsonSerializer.Serialize(WhereOperation.NotContains, options));
        // The member name is rejected because a member with an EnumMember value is keyed only by
        // that value, here "cn".
        Assert.Throws<JsonException>(() => JsonSerializer.Deserialize<WhereOperation>("\"Contains\"", options));
    }
}
