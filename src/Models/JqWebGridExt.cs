/*
 * Maps a property's CLR type to jqGrid column settings: stype, sort type, formatter and the search
 * operators offered. FillOptions unwraps Nullable, handles enums first and then switches on the
 * type code. GetSelectOptions builds the value list that an enum column's select search uses.
 */
namespace Sellerix.JqGrid.Models;

/// <summary>
/// Column options that follow from a property's type.
/// </summary>
public static class JqWebGridExt
{
    /// <summary>
    /// Operator codes offered in the search: ordering comparisons for numbers and dates, text
    /// matches for strings, and equality only for enums and booleans.
    /// </summary>
    private static readonly string[] CompareOperations = { "eq", "ne", "lt", "le", "gt", "ge" };
    private static readonly string[] StringOperations = { "eq", "ne", "bw", "bn", "ew", "en", "cn", "nc" };
    private static readonly string[] EqualOperations = { "eq", "ne" };

    /// <summary>
    /// Returns the column's stype. Nullable&lt;X&gt; is read as X. A type that LinqExtensions can neither
    /// filter nor sort turns canSearch and canSort off and gets no search options.
    /// </summary>
    public static string FillOptions(Type type, ref bool canSearch, ref bool canSort, out string? sortType,
        out string? formatter, out IFormatOptions? formatOptions, out SearchOptions? searchOptions)
    {
        // Makes int? get the same options as int; a non-nullable type is kept because
        // GetUnderlyingType returns null for it.
        type = Nullable.GetUnderlyingType(type) ?? type;
        sortType = null;
        formatter = null;
        formatOptions = null;
        // Every output starts null, so any branch that does not set one leaves it null.
        searchOptions = null;

        // Enums are checked before the switch because Type.GetTypeCode reports an enum by its
        // underlying integer code, which would otherwise send it to the integer branch.
        if (type.IsEnum)
        {
            sortType = "text";
            searchOptions = new SearchOptions(EqualOperations, GetSelectOptions(type), null, null, null);
            return "select";
        }

        switch (Type.GetTypeCode(type))
        {
            // Booleans get a checkbox formatter and a fixed true/false select. They return before
            // the shared "text", and their sortType stays null.
            case TypeCode.Boolean:
                formatter = "checkbox";
                searchOptions = new SearchOptions(EqualOperations, "true:true;false:false", null, null, null);
                return "select";
            case TypeCode.SByte:
            case TypeCode.Byte:
            case TypeCode.Int16:
            case TypeCode.UInt16:
            case TypeCode.Int32:
            case TypeCode.UInt32:
            case TypeCode.Int64:
            case TypeCode.UInt64:
                // Every integral width, signed or not, shares integer sorting, integer formatting
                // and the full comparison set.
                sortType = "int";
                formatter = "integer";
                searchOptions = new SearchOptions(CompareOperations, null, null, null, null);
                break;
            case TypeCode.Single:
            case TypeCode.Double:
            case TypeCode.Decimal:
                sortType = "float";
                formatter = "number";
                searchOptions = new SearchOptions(CompareOperations, null, null, null, null);
                break;
            case TypeCode.DateTime:
                sortType = "date";
                formatter = "date";
                searchOptions = new SearchOptions(CompareOperations, null, null, null, null);
                break;
            case TypeCode.String:
                sortType = "text";
                searchOptions = new SearchOptions(StringOperations, null, null, null, null);
                break;
            // Any other type, e.g. arrays, lists, dictionaries or structs, turns search and sort
            // off and leaves every output null. The ref flags are only cleared here, never set to
            // true.
            default:
                canSearch = false;
                canSort = false;
                break;
        }

        // Numbers, dates, strings and unsupported types all search through a plain text input.
        return "text";
    }

    /// <summary>
    /// jqGrid's select value over the enum's names, "Name:Name;Name2:Name2".
    /// </summary>
    public static string GetSelectOptions(Type enumType)
    {
        // Example: for an enum Red, Green, Blue this gives "Red:Red;Green:Green;Blue:Blue"; both
        // sides of each pair are the member name, not its number.
        return string.Join(";", Enum.GetNames(enumType).Select(name => $"{name}:{name}"));
    }
}
