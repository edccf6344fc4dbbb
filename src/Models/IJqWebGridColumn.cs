namespace Sellerix.JqGrid.Models;

/// <summary>
/// Defines the contract for a jqGrid column.
/// This interface represents the core properties required for configuring a column in a jqGrid.
/// </summary>
public interface IJqWebGridColumn
{
    /// <summary>
    /// The header text for the column.
    /// This is the label that will be displayed at the top of the column in the jqGrid.
    /// </summary>
    string Label { get; set; }

    /// <summary>
    /// The unique name identifier for the column.
    /// This name is used internally by the jqGrid and in requests to identify this column.
    /// </summary>
    string Name { get; set; }

    /// <summary>
    /// The index for sorting the column.
    /// This specifies which column should be used for sorting when sorting is enabled in the jqGrid.
    /// </summary>
    string Index { get; set; }

    /// <summary>
    /// Search options for filtering the column.
    /// This allows customization of how searches are performed on this column.
    /// </summary>
    SearchOptions SearchOptions { get; set; }

    /// <summary>
    /// The type of sorting to apply if the column is sortable.
    /// This defines how the sorting should be performed (e.g., numeric sort or string sort).
    /// </summary>
    string SortType { get; set; }

    /// <summary>
    /// The search type for the column.
    /// This determines the type of search performed on the column (e.g., text search or number search).
    /// </summary>
    string Stype { get; set; }

    /// <summary>
    /// Whether the column is sortable.
    /// If true, the column can be sorted when clicking on its header.
    /// </summary>
    bool? Sortable { get; set; }

    /// <summary>
    /// Whether the column has a dropdown menu.
    /// If true, the column will display a dropdown menu with additional options.
    /// </summary>
    bool? ColMenu { get; set; }

    /// <summary>
    /// The formatter to apply to the column's data when rendering.
    /// This specifies how the data should be displayed in the column (e.g., date, currency format).
    /// </summary>
    string Formatter { get; set; }

}
