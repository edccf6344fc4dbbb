namespace Sellerix.JqGrid.Models;

/// <summary>
/// Defines the contract for a jqGrid column with simple options for formatting and editing.
/// This interface provides options for controlling the display and editing of the column's data.
/// </summary>
public interface IJqWebGridColumnSimpleOptions
{
    /// <summary>
    /// Format options for the column's data (e.g., dates, currency, etc.).
    /// This allows the column's data to be formatted according to the desired display format.
    /// </summary>
    IFormatOptions FormatOptions { get; set; }

    /// <summary>
    /// The edit type for the column (e.g., text, number, dropdown).
    /// This specifies the type of input field to use for editing this column.
    /// </summary>
    string EditType { get; set; }

    /// <summary>
    /// Options for editing the column's data.
    /// This allows customization of how the column's data can be edited in the jqGrid.
    /// </summary>
    EditOptions EditOptions { get; set; }

    /// <summary>
    /// Validation rules for the column's editing.
    /// This defines the rules that will be applied to validate the user's input when editing this column.
    /// </summary>
    EditRules EditRules { get; set; }

}
