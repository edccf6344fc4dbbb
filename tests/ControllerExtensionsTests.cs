/*
 * Checks the JSON body JqGridJsonResult writes for a paginator and for a plain list. The body is
 * serialized with the result's own settings, so property names and enum format match what a client
 * receives.
 */
using System.Text.Json;
using Microsoft.AspNetCore.Mvc;
using Sellerix.JqGrid.Extensions;
using Sellerix.Paginator;
using Xunit;

namespace Sellerix.JqGrid.Tests;

public class ControllerExtensionsTests
{
    private class GridController : Controller
    {
    }

    /// <summary>
    /// The result's own options are what produce the camel-case names and enum names the assertions
    /// expect.
    /// </summary>
    private static string Body(JsonResult result) =>
        JsonSerializer.Serialize(result.Value, result.Value!.GetType(), (JsonSerializerOptions)result.SerializerSettings!);

    [Fact]
    public void Answers_one_page_of_a_paginator_as_jqGrid_json()
    {
        // Page 2 at 3 rows per page over 4 items: (4 + 3 - 1) / 3 = 2 pages, and only item 4 is
        // left on page 2.
        var paginator = new Paginator<Item>(LinqExtensionsTests.Items.AsQueryable(), 2, 3);

        Assert.Equal("{\"page\":2,\"total\":2,\"records\":4,\"rows\":[" +
                     "{\"id\":4,\"name\":\"date\",\"price\":2,\"color\":\"Blue\",\"stock\":2,\"address\":{\"city\":\"Oslo\"}}]}",
            Body(new GridController().JqGridJsonResult(paginator)));
    }

    [Fact]
    public void Answers_a_list_as_one_page()
    {
        // A list is answered as page 1 of 1, with records equal to its length.
        var body = Body(new GridController().JqGridJsonResult(LinqExtensionsTests.Items.Take(2).ToList()));

        Assert.StartsWith("{\"page\":1,\"total\":1,\"records\":2,\"rows\":[{\"id\":1,", body);
    }
}
