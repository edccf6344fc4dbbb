// Stand-in for the maker's Sellerix.Paginator package, which no registry serves: one page of a query.
namespace Sellerix.Paginator;

public interface IPaginator<T>
{
    int Page { get; }

    int PageCount { get; }

    int RowCount { get; }

    IList<T> Rows { get; }
}

/// <summary>
/// Counts the query, takes the requested page with Skip/Take and rounds the page count up.
/// </summary>
public class Paginator<T> : IPaginator<T>
{
    public Paginator(IQueryable<T> query, int page, int rowsPerPage)
    {
        Page = page;
        RowCount = query.Count();
        PageCount = (RowCount + rowsPerPage - 1) / rowsPerPage;
        Rows = query.Skip((page - 1) * rowsPerPage).Take(rowsPerPage).ToList();
    }

    public int Page { get; }

    public int PageCount { get; }

    public int RowCount { get; }

    public IList<T> Rows { get; }
}
