using Sellerix.Paginator;

namespace Sellerix.JqGrid.Models;

/// <summary>
/// The body jqGrid reads with its default jsonReader: page, total (pages), records and rows.
/// </summary>
public class JsonJqGrid<T>
{
    public JsonJqGrid(IPaginator<T> paginator)
    {
        Page = paginator.Page;
        Total = paginator.PageCount;
        Records = paginator.RowCount;
        Rows = paginator.Rows;
    }

    /// <summary>
    /// All rows as one page.
    /// </summary>
    public JsonJqGrid(IList<T> rows)
    {
        Page = 1;
        Total = 1;
        Records = rows.Count;
        Rows = rows;
    }

    public int Page { get; }
    public int Total { get; }
    public int Records { get; }
    public IList<T> Rows { get; }
}
