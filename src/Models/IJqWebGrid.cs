using System.Collections.Generic;

namespace Sellerix.JqGrid.Models
{
     /// <summary>
     /// Settings the grid page needs to build a jqGrid instance.
     /// </summary>
     public interface IJqWebGrid
    {
      
        string Id { get; }
        /// <summary>
        /// Запрашиваемый адрес данных
        /// </summary>
        string Url { get; }
        
        /// <summary>
        /// Страница
        /// </summary>
        int Page { get; }
        
        /// <summary>
        /// Name of the property to sort by; a dotted path reaches nested members.
        /// </summary>
        string SortColumn { get; }
        bool CanSort { get; }

        bool IsMultiSort { get; }
        
        /// <summary>
        /// Сортировка в обратном порядке
        /// </summary>
        bool IsAsc { get; }
        
        /// <summary>
        /// Количество объектов
        /// </summary>
        int CountOfRow { get; }
        
        /// <summary>
        /// Описание колонок
        /// </summary>
        ICollection<IJqWebGridColumn> Columns { get; }
        
        string ActionFormat { get; set; }
        
        /// <summary>
        /// Количество строк на странице
        /// </summary>
        int RowPerPage { get; }

        bool CanAdd { get; }

        bool CanEdit { get; }

        bool CanBatchEdit { get; }

        bool CanDel { get; }

        bool CanSearch { get; }

        bool CanRefresh { get; }

        bool CanView { get; }

        string AddUrl { get; } 

        string EditUrl { get; } 

        string DeleteUrl { get; }

        /// <summary>
        /// In JqWebGridModel this is true only for the non-paginated constructor.
        /// </summary>
        bool LoadOnce { get; }

        bool ViewRecords { get; }

        /// <summary>
        /// In JqWebGridModel, PgButtons and PgInput are true only when paginated and CountOfRow
        /// exceeds RowPerPage.
        /// </summary>
        bool PgButtons { get; }

        bool PgInput { get; }
    }
}
