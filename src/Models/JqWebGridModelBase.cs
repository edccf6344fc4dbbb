/*
 * Non-generic view of a grid description, usable without knowing the row type. Setters are
 * protected, so only a derived class fills the id, URLs, paging, sorting, permissions and pager
 * flags; only ActionFormat can be set publicly.
 */
namespace Sellerix.JqGrid.Models;

/// <summary>
/// Non-generic base of JqWebGridModel&lt;T&gt;, which fills every property from its constructor.
/// </summary>
public abstract class JqWebGridModel : IJqWebGrid
{
    /// <summary>
    /// The id of the HTML table the grid attaches to, as the example page's table id="products"
    /// shows.
    /// </summary>
    public string Id { get; protected set; }
    public string Url { get; protected set; }
    public int Page { get; protected set; }
    public string SortColumn { get; protected set; }
    public bool CanSort { get; protected set; }
    /// <summary>
    /// No setter, and no constructor here assigns it, so it keeps the default false.
    /// </summary>
    public bool IsMultiSort { get; }
    public bool IsAsc { get; protected set; }
    /// <summary>
    /// Total rows across all pages, e.g. 120 in the model tests, while RowPerPage is the page size,
    /// e.g. 30.
    /// </summary>
    public int CountOfRow { get; protected set; }
    public ICollection<IJqWebGridColumn> Columns { get; protected set; }
    public string ActionFormat { get; set; }
    public int RowPerPage { get; protected set; }
    public bool CanAdd { get; protected set; }
    public bool CanEdit { get; protected set; }
    public bool CanBatchEdit { get; protected set; }
    public bool CanDel { get; protected set; }
    public bool CanSearch { get; protected set; }
    public bool CanRefresh { get; protected set; }
    public bool CanView { get; protected set; }
    public string AddUrl { get; protected set; }
    public string EditUrl { get; protected set; }
    public string DeleteUrl { get; protected set; }
    public bool LoadOnce { get; protected set; }
    public bool ViewRecords { get; protected set; }
    public bool PgButtons { get; protected set; }
    public bool PgInput { get; protected set; }
}
