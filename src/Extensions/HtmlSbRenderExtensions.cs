/*
 * Appends fixed link and script tags for the grid's CSS and JavaScript, served from the library's
 * /_content/Sellerix.JqGrid static asset path. Each method returns the same StringBuilder, so
 * calls can be chained while building a page's markup.
 */
using System.Text;

namespace Sellerix.JqGrid.Extensions
{
    public static class HtmlSbRenderExtensions
    {
        public static StringBuilder SetJqGridScripts(this StringBuilder htmlSb)
        {
            // Browsers run these tags in order, so the locale file comes before jquery.jqGrid.js
            // and the add-on files follow it. jQuery itself is not appended here.
            return htmlSb
                .AppendLine(@"<script src=""/_content/Sellerix.JqGrid/js/i18n/grid.locale-en.js""></script>
<script src=""/_content/Sellerix.JqGrid/js/jquery.jqGrid.js""></script>
<script src=""/_content/Sellerix.JqGrid/js/jquery.jqGrid.setColWidth.js""></script>
<script src=""/_content/Sellerix.JqGrid/js/jquery.jqGrid.autoWidthColumns.js""></script>
<script src=""/_content/Sellerix.JqGrid/js/jquery.jqGrid.navButtons.js""></script>
");
        }

        public static StringBuilder SetJqGridStyles(this StringBuilder htmlSb)
        {
            return htmlSb
                .AppendLine(@"<link href=""/_content/Sellerix.JqGrid/css/jquery.jqGrid/ui.jqgrid.css"" rel=""stylesheet"">
 <link href = ""/_content/Sellerix.JqGrid/css/JqGrid.css"" rel = ""stylesheet"">
");
        }

        public static StringBuilder SetCustomTypeScripts(this StringBuilder htmlSb)
        {
            return htmlSb
                .AppendLine(@"<script src=""/_content/Sellerix.JqGrid/js/jquery.jqGrid.customTypes.base.js""></script>
<script src=""/_content/Sellerix.JqGrid/js/jquery.jqGrid.customTypes.collections.js""></script>
");
        }
    }
}
