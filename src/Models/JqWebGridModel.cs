/*
 * Describes a jqGrid table whose columns are generated by reflection from the public properties of
 * T. The two shorter constructors funnel into the last one, which stores the grid-wide settings
 * (id, URLs, permissions, paging) and derives the pager flags from whether the grid is paginated.
 * Convert walks T's properties and turns each one marked with GridDataAttribute into a
 * JqWebGridColumn. It chooses the editor, formatter and search options from the property type and
 * its attributes. Columns depend only on T, but they are rebuilt on every construction.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Reflection;
using Sellerix.Types.Structs;

namespace Sellerix.JqGrid.Models
{
    /// <summary> HTML таблица с интерфейсом управления.
    /// Для работы с linq Id - название свойства таблицы,
    /// и сортировка производится по нему, он не может быть null.
    /// </summary>
    public class JqWebGridModel<T> : JqWebGridModel
    {
        /// <summary>
        /// Non-paginated form: page is fixed at 1 and rows per page equal countOfRow, so the whole
        /// set sits on one page that is loaded once.
        /// </summary>
        public JqWebGridModel(string id, string url, int countOfRow, string sortColumn = null, bool isAsc = false,
            bool canSort = true, bool canAdd = false, bool canEdit = false, bool canBatchEdit = false,
            bool canDelete = false, bool canSearch = true, bool canRefresh = true, bool canView = true,
            string addUrl = null, string editUrl = null, string deleteUrl = null)
            : this(id, url, 1, countOfRow, countOfRow, sortColumn, isAsc,
                canSort, canAdd, canEdit, canBatchEdit, canDelete, canSearch, canRefresh, canView, addUrl, editUrl, deleteUrl, false)
        {
        }


        /// <summary>
        /// Paginated form for server-side paging; a null page becomes 1 and isPaginated is passed
        /// as true.
        /// </summary>
        public JqWebGridModel(string id, string url, int? page, int countOfRow, int rowPerPage, string sortColumn = null,
            bool isAsc = false, bool canSort = true,
            bool canAdd = false, bool canEdit = false, bool canBatchEdit = false, bool canDelete = false,
            bool canSearch = true,
            bool canRefresh = true, bool canView = true, string addUrl = null, string editUrl = null,
            string deleteUrl = null)
            : this(id, url, page ?? 1, countOfRow, rowPerPage, sortColumn, isAsc, canSort,
                canAdd, canEdit, canBatchEdit, canDelete, canSearch, canRefresh, canView, addUrl, editUrl, deleteUrl, true)
        {
        }

        /// <summary>
        /// All other constructors end here. Columns is built from T alone, because Convert reads
        /// none of these arguments.
        /// </summary>
        public JqWebGridModel(string id, string url, int page, int countOfRow, int rowPerPage, string sortColumn,
            bool isAsc,
            bool canSort, bool canAdd, bool canEdit, bool canBatchEdit, bool canDelete, bool canSearch, bool canRefresh,
            bool canView, string addUrl, string editUrl, string deleteUrl, bool isPaginated)
        {
            Id = id;
            Page = page;
            Columns = Convert();
            Url = url;
            SortColumn = sortColumn;
            CanSort = canSort;
            IsAsc = isAsc;
            CountOfRow = countOfRow;
            RowPerPage = rowPerPage;
            CanAdd = canAdd;
            CanEdit = canEdit;
            CanBatchEdit = canBatchEdit;
            CanDel = canDelete;
            CanSearch = canSearch;
            CanRefresh = canRefresh;
            CanView = canView;
            AddUrl = addUrl;
            EditUrl = editUrl;
            DeleteUrl = deleteUrl;
            // A paginated grid fetches each page and shows the record count; otherwise the data is
            // loaded once and the pager controls stay hidden.
            if (isPaginated)
            {
                LoadOnce = false;
                ViewRecords = true;

                // Pager controls appear only when the rows exceed one page. For example, 45 rows
                // at 20 per page turn them on, while 20 rows at 20 per page leave them off.
                if (countOfRow > rowPerPage)
                {
                    PgButtons = true;
                    PgInput = true;
                }
                else
                {
                    PgButtons = false;
                    PgInput = false;
                }
            }
            else
            {
                LoadOnce = true;
                ViewRecords = false;
                PgButtons = false;
                PgInput = false;
            }
        }

        #region ==========  Получение данных из модели  ==========

        /// <summary>
        /// Builds one column per public property of T that carries GridDataAttribute; properties
        /// without it are skipped. Columns come out in the order GetProperties returns.
        /// </summary>
        private static ICollection<IJqWebGridColumn> Convert()
        {
            Type type = typeof(T);
            PropertyInfo[] properties = type.GetProperties();
            List<IJqWebGridColumn> columns = new List<IJqWebGridColumn>();

            foreach (PropertyInfo property in properties)
            {
                // Имя свойства класса
                string name = property.Name;
                // Заголовок - имя для отображения
                string? label = name;
                // Имя колонки в БД
                string? dbColumnName = name;
                // Key
                bool? key = null;
                // Признак разрешения фильтрации по колонке
                bool canSearch = true;
                // These defaults apply only until a GridDataAttribute overrides them, since a
                // property without that attribute produces no column.
                bool canSort = true;
                bool edit = false;
                bool menu = false;
                bool hidden = false;

                // Inherited attributes count too, and the loop reads them in whatever order
                // reflection returns.
                var attributes = property.GetCustomAttributes(true);
                bool found = false;
                GridDataAttribute gridDataAttribute = null;
                DataTypeAttribute dataTypeAttribute = null;

                foreach (var attribute in attributes)
                {
                    // DisplayAttribute, который применяется к свойству,
                    // полностью переопределяет логику создания заголовка.
                    DisplayAttribute displayAttribute = attribute as DisplayAttribute;
                    if (displayAttribute != null)
                    {
                        label = displayAttribute.Name;
                    }

                    // GridDataAttribute, который применяется к свойству,
                    // полностью переопределяет логику по умолчанию.
                    if (attribute is GridDataAttribute gridData)
                    {
                        // If several GridDataAttribute instances are present, the last one read
                        // wins for every field. DbColumnName replaces the property name only when
                        // it is non-empty.
                        gridDataAttribute = gridData;
                        key = gridDataAttribute.Key;
                        canSearch = gridDataAttribute.CanSearch;
                        canSort = gridDataAttribute.CanSort;
                        edit = gridDataAttribute.Editable;
                        hidden = gridDataAttribute.Hidden;
                        menu = gridDataAttribute.Menu;
                        if (!string.IsNullOrEmpty(gridDataAttribute.DbColumnName))
                        {
                            dbColumnName = gridDataAttribute.DbColumnName;
                        }

                        found = true;
                    }

                    // Unlike GridDataAttribute, the first DataTypeAttribute found is the one kept.
                    if (dataTypeAttribute == null)
                        dataTypeAttribute = attribute as DataTypeAttribute;
                }

                if (found)
                {
                    var pt = property.PropertyType;
                    // FillOptions receives canSearch and canSort by reference and may change them.
                    // It also supplies the sort type, formatter, format options and search options
                    // that the branches below can replace, and its return value becomes the
                    // column's search type.
                    var searchType =
                        JqWebGridExt.FillOptions(pt, ref canSearch, ref canSort, out var sortType, out var formatter,
                            out var formatOptions, out var searchOptions);
                    // Every generated column is marked as required for editing.
                    var rules = new EditRules { Required = true };

                    EditOptions? editOptions = new EditOptions();
                    string editType;
                    string unformat = null;

                    // Arrays and List<T> use the custom array editor. InnerType is the element
                    // type's name, such as "Int32" for int[] or List<int>, and a newline separates
                    // the items.
                    if (pt.IsArray || (pt.IsGenericType && pt.GetGenericTypeDefinition() == typeof(List<>)))
                    {
                        editType = "custom";
                        formatter = "CustomFormatterArray";
                        editOptions.DataInit = "CustomDataInitArray";
                        editOptions.CustomValue = "CustomValueArray";
                        editOptions.CustomElement = "CustomElementArray";
                        editOptions.OtherOptions = new EditOptionsOtherOptionsForArrray
                        {
                            CanAdd = true,
                            CanDelete = true,
                            Separator = "\n",
                            InnerType = (pt.IsArray ? pt.GetElementType() : pt.GetGenericArguments()[0])?.Name ?? "String"
                        };
                    }

                    else if (pt.IsGenericType && pt.GetGenericTypeDefinition() == typeof(Vector2<>))
                    {
                        // Vector2 is tested before the value-type branch, so it gets the
                        // string-style custom editor whether or not it is a struct.
                        editType = "custom";
                        formatter = "CustomFormatterString";
                        editOptions.DataInit = "CustomDataInitString";
                        editOptions.CustomValue = "CustomValueString";
                        editOptions.CustomElement = "CustomElementString";
                        editOptions.OtherOptions = new EditOptionsOtherOptionsForArrray
                        {
                            CanAdd = true,
                            CanDelete = true,
                            Separator = "\n",
                            InnerType = pt.GetElementType()?.Name ?? "String"
                        };
                    }
                    else if (pt.IsEnum)
                    {
                        // Enums are value types, so this test must come before IsValueType. The
                        // same option list drives both the select editor and the select formatter.
                        editType = "select";
                        editOptions.Value = JqWebGridExt.GetSelectOptions(pt);
                        formatter = "select";
                        formatOptions = new FormatOptions { Value = editOptions.Value };
                    }
                    else if (pt.IsValueType)
                    {
                        // DateTime and DateTime? both get the date editor; DateTime? passes
                        // IsValueType because Nullable<T> is a struct.
                        if (pt == typeof(DateTime) || pt == typeof(DateTime?))
                        {
                            editType = "date";
                        }
                        else
                        {
                            // Other value types get custom handler names built from the type name,
                            // with Nullable unwrapped first, so int and int? both give
                            // CustomDataInitInt32. A nullable enum is not IsEnum, so it also lands
                            // here and is named after the enum.
                            editType = "custom";
                            var nullType = Nullable.GetUnderlyingType(pt);
                            var typeName = nullType != null ? nullType.Name : pt.Name;
                            editOptions.DataInit = $"CustomDataInit{typeName}";
                            editOptions.CustomValue = $"CustomValue{typeName}";
                            editOptions.CustomElement = $"CustomElement{typeName}";
                        }
                    }
                    else if (pt.IsGenericType && pt.GetGenericTypeDefinition() == typeof(Dictionary<,>))
                    {
                        // Dictionaries get the custom dictionary editor plus an unformatter. Key
                        // and value types are reported by name, and a newline separates the
                        // entries.
                        editType = "custom";
                        formatter = "CustomFormatterDictionary";
                        unformat = "CustomUnformatDictionary";
                        editOptions.DataInit = "CustomDataInitDictionary";
                        editOptions.CustomValue = "CustomValueDictionary";
                        editOptions.CustomElement = "CustomElementDictionary";
                        var genericArguments = pt.GetGenericArguments();

                        var editOptionsOtherOptionsForDictionary = new EditOptionsOtherOptionsForDictionary
                        {
                            KeyType = genericArguments[0]?.Name ?? "String",
                            ValueType = genericArguments[1]?.Name ?? "String",
                            Separator = "\n"
                        };
                        // An enum key switches the key editor to a select built from the enum's
                        // options; the value check below does the same for an enum value type.
                        if (genericArguments[0]?.IsEnum ?? false)
                        {
                            editOptionsOtherOptionsForDictionary.KeyType = "Select";
                            var keyEditOptionsSelect = JqWebGridExt.GetSelectOptions(genericArguments[0]);
                            editOptionsOtherOptionsForDictionary.KeyOptions =
                                new JqWebGridColumnSimpleOptions(null, null, null)
                                {
                                    EditOptions = new EditOptions { Value = keyEditOptionsSelect },
                                    FormatOptions = new FormatOptions { Value = keyEditOptionsSelect }
                                };
                        }

                        if (genericArguments[1]?.IsEnum ?? false)
                        {
                            editOptionsOtherOptionsForDictionary.ValueType = "Select";
                            var valueEditOptionsSelect = JqWebGridExt.GetSelectOptions(genericArguments[1]);
                            editOptionsOtherOptionsForDictionary.ValueOptions = new JqWebGridColumnSimpleOptions(null, null, null)
                            {
                                EditOptions = new EditOptions { Value = valueEditOptionsSelect },
                                FormatOptions = new FormatOptions { Value = valueEditOptionsSelect }
                            };
                        }

                        editOptionsOtherOptionsForDictionary.CanAdd = true;
                        editOptionsOtherOptionsForDictionary.CanDelete = true;

                        editOptions.OtherOptions = editOptionsOtherOptionsForDictionary;
                    }
                    else
                    {
                        // Any remaining reference type, such as string, uses the string editor
                        // handlers without a DataInit and keeps the formatter from FillOptions.
                        editType = "custom";
                        editOptions.CustomValue = "CustomValueString";
                        editOptions.CustomElement = "CustomElementString";
                    }

                    // A DataType hint on an Int32 property shows it with the date formatter and
                    // date pickers. GetTypeCode reports an enum's underlying code, so an
                    // Int32-backed enum qualifies too, while int? does not because its code is
                    // Object.
                    if (dataTypeAttribute != null && Type.GetTypeCode(pt) == TypeCode.Int32)
                    {
                        string[] searchop = null;
                        string stype = null;
                        switch (dataTypeAttribute.DataType)
                        {
                            case DataType.DateTime:
                                formatter = "date";
                                formatOptions = new FormatOptions { Srcformat = "u", NewFormat = "m/d/Y h:i:s A" };
                                // The operators are set only for a searchable column; otherwise
                                // the search options from FillOptions stay in place.
                                if (canSearch)
                                    searchop = new string[] { "eq", "ne", "le", "lt", "gt", "ge", "bt" };
                                stype = "dateTimePick";
                                break;
                            case DataType.Date:
                                formatter = "date";
                                formatOptions = new FormatOptions { Srcformat = "u", NewFormat = "m/d/Y" };
                                if (canSearch)
                                    searchop = new string[] { "eq", "ne", "le", "lt", "gt", "ge", "bt" };
                                stype = "datePick";
                                break;
                        }

                        // A DataType other than Date or DateTime leaves searchop null, so nothing
                        // changes here.
                        if (searchop != null)
                        {
                            searchOptions = new SearchOptions(searchop, null, stype, null, null);
                        }
                    }

                    // A Link is checked last, so showlink replaces whatever formatter the type
                    // branches chose.
                    if (gridDataAttribute != null && (!string.IsNullOrEmpty(gridDataAttribute.Link)))
                    {
                        formatter = "showlink";
                        formatOptions = new LinkFormatOptions(gridDataAttribute.Link, null);
                    }

                    columns.Add(new JqWebGridColumn(label, name, dbColumnName, searchOptions, sortType, formatOptions,
                        key, edit, editType, editOptions, rules, canSort, searchType, formatter,
                        canSearch, menu, unformat, hidden));
                }
            }

            return columns;
        }

        #endregion
    }
}
