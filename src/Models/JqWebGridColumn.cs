/*
 * Holds the per-column options sent to jqGrid. JqWebGridColumnSimpleOptions carries only the
 * format and edit settings, so it can also describe the key or value editor inside a dictionary
 * column. JqWebGridColumn adds the label, name, sort index, key flag and search and sort settings
 * on top of it. Both types are property bags filled through their constructors.
 */
namespace Sellerix.JqGrid.Models;

public class JqWebGridColumnSimpleOptions : IJqWebGridColumnSimpleOptions
{
    public JqWebGridColumnSimpleOptions(IFormatOptions formatOptions, string editType, EditOptions editOptions)
    {
        FormatOptions = formatOptions;
        EditType = editType;
        EditOptions = editOptions;
    }

    public IFormatOptions FormatOptions { get; set; }
    public string EditType { get; set; }
    public EditOptions EditOptions { get; set; }
    /// <summary>
    /// The base constructor does not set EditRules, so it stays null unless a caller assigns it, as
    /// JqWebGridColumn's constructor does.
    /// </summary>
    public EditRules EditRules { get; set; }
}

/// <summary>
/// A column as JqWebGridModel&lt;T&gt; builds it; Index is the database column name.
/// </summary>
public class JqWebGridColumn : JqWebGridColumnSimpleOptions, IJqWebGridColumn
{
    /// <summary>
    /// Hands the format and edit settings to the base constructor and copies every other argument
    /// into its property; Key, Sortable and ColMenu are nullable and can be passed as null.
    /// </summary>
    public JqWebGridColumn(string label, string name, string index, SearchOptions searchOptions, string sortType,
        IFormatOptions formatOptions, bool? key, bool editable, string editType, EditOptions editOptions,
        EditRules editRules, bool? sortable, string stype, string formatter, bool search, bool? colMenu,
        string unformat, bool hidden)
        : base(formatOptions, editType, editOptions)
    {
        Label = label;
        Name = name;
        Index = index;
        SearchOptions = searchOptions;
        SortType = sortType;
        Key = key;
        Editable = editable;
        EditRules = editRules;
        Sortable = sortable;
        Stype = stype;
        Formatter = formatter;
        Search = search;
        ColMenu = colMenu;
        Unformat = unformat;
        Hidden = hidden;
    }

    public string Label { get; set; }
    public string Name { get; set; }
    /// <summary>
    /// The model tests expect the GridData DbColumnName here when one is set, and otherwise the
    /// property name.
    /// </summary>
    public string Index { get; set; }
    public SearchOptions SearchOptions { get; set; }
    public string SortType { get; set; }
    public string Stype { get; set; }
    public bool? Sortable { get; set; }
    public bool? ColMenu { get; set; }
    public string Formatter { get; set; }
    public bool? Key { get; set; }
    public bool Editable { get; set; }
    public bool Search { get; set; }
    public string Unformat { get; set; }
    public bool Hidden { get; set; }
}
