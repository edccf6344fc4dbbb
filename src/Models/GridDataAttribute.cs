namespace Sellerix.JqGrid.Models;

/// <summary>
/// Marks a property as a grid column for JqWebGridModel&lt;T&gt;.
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
public class GridDataAttribute : Attribute
{
    public bool Key { get; set; }
    public bool CanSearch { get; set; } = true;
    public bool CanSort { get; set; } = true;
    public bool Editable { get; set; }
    public bool Hidden { get; set; }
    public bool Menu { get; set; }

    /// <summary>
    /// Column name sent as the sort index; empty keeps the property name.
    /// </summary>
    public string? DbColumnName { get; set; }

    /// <summary>
    /// Base URL of the showlink formatter.
    /// </summary>
    public string? Link { get; set; }
}
