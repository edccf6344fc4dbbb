namespace Sellerix.JqGrid.Models;

/// <summary>
/// A column's editoptions; DataInit, CustomValue and CustomElement name client-side functions.
/// </summary>
public class EditOptions
{
    public string? Value { get; set; }
    public string? DataInit { get; set; }
    public string? CustomValue { get; set; }
    public string? CustomElement { get; set; }

    /// <summary>
    /// EditOptionsOtherOptionsForArrray or EditOptionsOtherOptionsForDictionary.
    /// </summary>
    public object? OtherOptions { get; set; }
}

public class EditRules
{
    public bool Required { get; set; }
}

/// <summary>
/// Options of the collection editor for arrays and List&lt;&gt;.
/// </summary>
public class EditOptionsOtherOptionsForArrray
{
    public bool CanAdd { get; set; }
    public bool CanDelete { get; set; }
    public string? Separator { get; set; }
    public string? InnerType { get; set; }
}

/// <summary>
/// Options of the dictionary editor; KeyOptions and ValueOptions are set for enum keys and values.
/// </summary>
public class EditOptionsOtherOptionsForDictionary
{
    public string? KeyType { get; set; }
    public string? ValueType { get; set; }
    public IJqWebGridColumnSimpleOptions? KeyOptions { get; set; }
    public IJqWebGridColumnSimpleOptions? ValueOptions { get; set; }
    public string? Separator { get; set; }
    public bool CanAdd { get; set; }
    public bool CanDelete { get; set; }
}
