/*
 * Checks that the StringBuilder helpers write the grid stylesheet link and the four script tags,
 * each present and in the listed order.
 */
using System.Text;
using Sellerix.JqGrid.Extensions;
using Xunit;

namespace Sellerix.JqGrid.Tests;

public class HtmlSbRenderExtensionsTests
{
    [Fact]
    public void Writes_the_style_and_script_tags_in_load_order()
    {
        var html = new StringBuilder().SetJqGridStyles().SetJqGridScripts().SetCustomTypeScripts().ToString();

        Assert.Contains("<link href=\"/_content/Sellerix.JqGrid/css/jquery.jqGrid/ui.jqgrid.css\" rel=\"stylesheet\">", html);
        var scripts = new[] { "i18n/grid.locale-en.js", "jquery.jqGrid.js", "jquery.jqGrid.navButtons.js", "jquery.jqGrid.customTypes.collections.js" }
            .Select(file => html.IndexOf($"<script src=\"/_content/Sellerix.JqGrid/js/{file}\"></script>", StringComparison.Ordinal)).ToArray();
        Assert.DoesNotContain(-1, scripts);
        // The found positions equal their sorted copy only if the locale file comes first and the
        // custom types script last, as listed.
        Assert.Equal(scripts.Order(), scripts);
    }
}
