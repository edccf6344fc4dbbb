namespace Sellerix.JqGrid.Models;

/// <summary>
/// Common type of a column's formatoptions.
/// </summary>
public interface IFormatOptions
{
}

public class FormatOptions : IFormatOptions
{
    /// <summary>
    /// Select value list, "Name:Name;Name2:Name2".
    /// </summary>
    public string? Value { get; set; }
    public string? Srcformat { get; set; }
    public string? NewFormat { get; set; }
}

/// <summary>
/// Options of the showlink formatter.
/// </summary>
public class LinkFormatOptions : IFormatOptions
{
    public LinkFormatOptions(string baseLinkUrl, string? target)
    {
        BaseLinkUrl = baseLinkUrl;
        Target = target;
    }

    public string BaseLinkUrl { get; }
    public string? Target { get; }
}
