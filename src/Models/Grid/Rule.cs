/*
 * One search rule, read from the filters JSON keys field, op and data.
 */
namespace Sellerix.JqGrid.Models.Grid;

public class Rule
{
    public string field { get; set; }

    public WhereOperation op { get; set; }

    public string? data { get; set; }
}
