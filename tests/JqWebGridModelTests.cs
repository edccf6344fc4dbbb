/*
 * Builds one grid description from Sample and checks how each GridData property becomes a column:
 * its name, label, sort index and key flag, the sort, format, search and edit settings that follow
 * from its type, the collection editors, and the pager flags set by the constructor arguments.
 * Sample has one property for each kind of type: nullable decimal, enum, an int tagged as a date,
 * array, list, dictionary with enum keys, and Vector2.
 */
using System.ComponentModel.DataAnnotations;
using Sellerix.JqGrid.Models;
using Sellerix.Types.Structs;
using Xunit;

namespace Sellerix.JqGrid.Tests;

public class Sample
{
    /// <summary>
    /// DbColumnName changes only the sort index; the column name stays Id.
    /// </summary>
    [GridData(Key = true, DbColumnName = "sample_id")] public int Id { get; set; }
    /// <summary>
    /// Link turns the formatter into showlink, and the Display name becomes the label.
    /// </summary>
    [GridData(Link = "/samples/"), Display(Name = "Title")] public string Name { get; set; } = "";
    /// <summary>
    /// CanSort false shows up as Sortable false, while search stays on.
    /// </summary>
    [GridData(CanSort = false)] public decimal? Price { get; set; }
    [GridData] public DateTime Created { get; set; }
    [GridData] public bool Active { get; set; }
    [GridData] public Color Color { get; set; }
    /// <summary>
    /// DataType.Date makes this integral property a date column with a date picker search.
    /// </summary>
    [GridData, DataType(DataType.Date)] public int Day { get; set; }
    [GridData] public int[] Tags { get; set; } = Array.Empty<int>();
    [GridData] public List<string> Notes { get; set; } = new();
    [GridData] public Dictionary<Color, string> Labels { get; set; } = new();
    /// <summary>
    /// Vector2 gets no search or sort and has its own string formatter.
    /// </summary>
    [GridData] public Vector2<int> Position { get; set; }
    /// <summary>
    /// Display alone does not make a column; without GridData the property is left out.
    /// </summary>
    [Display(Name = "Not a column")] public string Comment { get; set; } = "";
}

public class JqWebGridModelTests
{
    /// <summary>
    /// Arguments: grid id, data URL, page (null is expected to become 1), 120 rows in all, 30 per
    /// page, sort column Id.
    /// </summary>
    private static readonly JqWebGridModel<Sample> Grid = new("samples", "/samples/data", null, 120, 30, "Id");

    /// <summary>
    /// Columns is typed as the interface; the cast reaches the JqWebGridColumn properties the
    /// assertions read.
    /// </summary>
    private static JqWebGridColumn Column(string name) =>
        Grid.Columns.Cast<JqWebGridColumn>().Single(column => column.Name == name);

    [Fact]
    public void Describes_a_grid_from_a_model_class()
    {
        // Columns are expected in property declaration order, without Comment.
        Assert.Equal(new[] { "Id", "Name", "Price", "Created", "Active", "Color", "Day", "Tags", "Notes", "Labels", "Position" },
            Grid.Columns.Select(column => column.Name));
        Assert.Equal(("samples", "/samples/data", 1, "Id", 120, 30), (Grid.Id, Grid.Url, Grid.Page, Grid.SortColumn, Grid.CountOfRow, Grid.RowPerPage));
        Assert.Equal(("Title", "Name"), (Column("Name").Label, Column("Name").Index));
        Assert.Equal(("sample_id", true), (Column("Id").Index, Column("Id").Key));
        // The key column is expected to be required when edited.
        Assert.True(Column("Id").EditRules.Required);
    }

    [Fact]
    public void Scalar_columns_take_their_options_from_the_property_type()
    {
        var id = Column("Id");
        // Id gets integer sorting and formatting, a text search, and a custom editor whose init
        // function is named after the type, Int32.
        Assert.Equal(("int", "integer", "text", "custom", "CustomDataInitInt32"), (id.SortType, id.Formatter, id.Stype, id.EditType, id.EditOptions.DataInit));
        Assert.Equal(new[] { "eq", "ne", "lt", "le", "gt", "ge" }, id.SearchOptions.Sopt);

        var price = Column("Price");
        // Price is decimal? yet sorts as float, so Nullable is unwrapped; CanSort false gives
        // Sortable false while Search stays true.
        Assert.Equal(("float", "number", "CustomValueDecimal", false, true), (price.SortType, price.Formatter, price.EditOptions.CustomValue, price.Sortable, price.Search));

        var created = Column("Created");
        Assert.Equal(("date", "date", "date"), (created.SortType, created.Formatter, created.EditType));

        var active = Column("Active");
        Assert.Equal(("checkbox", "select"), (active.Formatter, active.Stype));
        Assert.Equal(new[] { "eq", "ne" }, active.SearchOptions.Sopt);

        var color = Column("Color");
        // The enum's select formatter, select search and select editor all share one value list,
        // and its sort type is text.
        Assert.Equal(("text", "select", "select", "select"), (color.SortType, color.Formatter, color.Stype, color.EditType));
        Assert.Equal("Red:Red;Green:Green;Blue:Blue", color.EditOptions.Value);
        Assert.Equal(color.EditOptions.Value, ((FormatOptions)color.FormatOptions).Value);
        Assert.Equal(new[] { "eq", "ne" }, color.SearchOptions.Sopt);
        Assert.Equal(color.EditOptions.Value, color.SearchOptions.Value);

        var day = Column("Day");
        // "bt" is in none of JqWebGridExt's three operator arrays, so Day's search operators are
        // not one of those arrays.
        Assert.Equal(("date", "m/d/Y", "datePick"), (day.Formatter, ((FormatOptions)day.FormatOptions).NewFormat, day.SearchOptions.DataInit));
        Assert.Contains("bt", day.SearchOptions.Sopt);

        var name = Column("Name");
        // The showlink base URL is the attribute's Link, and strings get a custom editor element
        // named after the type.
        Assert.Equal(("text", "showlink", "/samples/", "CustomElementString"),
            (name.SortType, name.Formatter, ((LinkFormatOptions)name.FormatOptions).BaseLinkUrl, name.EditOptions.CustomElement));
        Assert.Equal(new[] { "eq", "ne", "bw", "bn", "ew", "en", "cn", "nc" }, name.SearchOptions.Sopt);
    }

    [Fact]
    public void Collection_columns_get_their_editors_and_no_search_or_sort()
    {
        foreach (var (name, innerType) in new[] { ("Tags", "Int32"), ("Notes", "String") })
        {
            var column = Column(name);
            // Arrays and List<> share the array editor; InnerType names the element type, Int32 or
            // String.
            Assert.Equal(("custom", "CustomFormatterArray", "CustomValueArray"), (column.EditType, column.Formatter, column.EditOptions.CustomValue));
            Assert.Equal(innerType, ((EditOptionsOtherOptionsForArrray)column.EditOptions.OtherOptions!).InnerType);
        }

        var labels = Column("Labels");
        var dictionary = (EditOptionsOtherOptionsForDictionary)labels.EditOptions.OtherOptions!;
        // Enum keys are edited as a select over the enum names, and string values get no
        // ValueOptions.
        Assert.Equal(("CustomFormatterDictionary", "CustomUnformatDictionary"), (labels.Formatter, labels.Unformat));
        Assert.Equal(("Select", "String", "Red:Red;Green:Green;Blue:Blue"), (dictionary.KeyType, dictionary.ValueType, dictionary.KeyOptions!.EditOptions.Value));
        Assert.Null(dictionary.ValueOptions);

        Assert.Equal("CustomFormatterString", Column("Position").Formatter);

        foreach (var name in new[] { "Tags", "Notes", "Labels", "Position" })
            Assert.Equal((false, false, null), (Column(name).Search, Column(name).Sortable, Column(name).SearchOptions));
    }

    [Fact]
    public void Pager_flags_follow_the_constructor_and_the_row_count()
    {
        // 120 rows at 30 per page: the server pages the data, so LoadOnce is off and the pager
        // controls are on.
        Assert.Equal((false, true, true, true), (Grid.LoadOnce, Grid.ViewRecords, Grid.PgButtons, Grid.PgInput));

        var onePage = new JqWebGridModel<Sample>("samples", "/samples/data", 4, 20, 30);
        // 20 rows fit in one page of 30, so page buttons and page input are off while the record
        // count stays on; page 4 is kept as given.
        Assert.Equal((4, false, true, false, false), (onePage.Page, onePage.LoadOnce, onePage.ViewRecords, onePage.PgButtons, onePage.PgInput));

        var all = new JqWebGridModel<Sample>("samples", "/samples/data", 120);
        // Without a page size, the row count becomes the page size and all data loads once, with
        // no pager or record count.
        Assert.Equal((1, 120, true, false, false, false), (all.Page, all.RowPerPage, all.LoadOnce, all.ViewRecords, all.PgButtons, all.PgInput));
    }
}
