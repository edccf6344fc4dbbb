/*
 * Carries one grid request's paging, sorting and filter values. The ModelBinder attribute makes
 * MVC fill it through GridModelBinder.
 */
using Microsoft.AspNetCore.Mvc;
using System.ComponentModel.DataAnnotations;

namespace Sellerix.JqGrid.Models.Grid;

[ModelBinder(typeof(GridModelBinder))]
public class GridSettings
{
    public bool IsSearch { set; get; }

    [Range(0, 100)] public ushort RowsPerPage { get; set; }

    [Range(0, int.MaxValue)] public int Page { get; set; }

    [MaxLength(255)] public string SortColumn { get; set; }

    public System.ComponentModel.ListSortDirection? SortOrder { get; set; }

    public Filter Where { get; set; }
}
