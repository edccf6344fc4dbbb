namespace Sellerix.JqGrid.Models;

/// <summary>
/// A column's searchoptions; DataInit names a client-side function such as "datePick".
/// </summary>
public class SearchOptions
{
    public SearchOptions(string[] sopt, string? value, string? dataInit, string? dataUrl, string? defaultValue)
    {
        Sopt = sopt;
        Value = value;
        DataInit = dataInit;
        DataUrl = dataUrl;
        DefaultValue = defaultValue;
    }

    /// <summary>
    /// Operator codes of WhereOperation offered in the search.
    /// </summary>
    public string[] Sopt { get; }
    public string? Value { get; }
    public string? DataInit { get; }
    public string? DataUrl { get; }
    public string? DefaultValue { get; }
}
