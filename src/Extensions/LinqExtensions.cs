/*
 * Turns jqGrid request settings into LINQ operators built as expression trees, so the query
 * provider receives them as ordinary Queryable calls. OrderBy and Where both resolve a dotted
 * property path against the element type at run time. GridQuery is the entry point: it applies the
 * search rules from GridSettings through Where and then always sorts with OrderBy, falling back to
 * the caller's default column and direction.
 */
using System.ComponentModel;
using System.Linq.Expressions;
using System.Reflection;
using Sellerix.JqGrid.Models.Grid;

namespace Sellerix.JqGrid.Extensions;

public static class LinqExtensions
{
    /**
     * sortExpression = "Field1Name"
     * sortExpression = "Field2.Field1Name.Field2Name"
     */
    public static IQueryable<T> OrderBy<T>(this IQueryable<T> query
        , string? sortColumn
        , string defaultSortColumn
        , ListSortDirection? direction
        , ListSortDirection defaultDirection = ListSortDirection.Descending)
    {
        // A null or empty sort column falls back to the default. A name that is not a property of
        // the element type makes Expression.Property throw ArgumentException.
        if (string.IsNullOrEmpty(sortColumn))
            sortColumn = defaultSortColumn;

        direction ??= defaultDirection;

        // Ascending selects Queryable.OrderBy and any other direction selects OrderByDescending.
        // Because this is OrderBy rather than ThenBy, it replaces any earlier ordering on the
        // query.
        var methodName = "OrderBy" + (direction.Value == ListSortDirection.Ascending ? "" : "Descending");
        var parameter = Expression.Parameter(query.ElementType, "p");
        // The null seed makes the first segment read from the parameter and each later segment
        // from the previous member, so "Customer.Name" becomes p.Customer.Name.
        var memberAccess = sortColumn!.Split('.')
            .Aggregate<string, MemberExpression>(null, (current, property) =>
                Expression.Property(current ?? (Expression)parameter, property));
        var orderByExpression = Expression.Lambda(memberAccess, parameter);

        var resultExpression =
            Expression.Call(typeof(Queryable),
                methodName,
                new[] { query.ElementType, memberAccess.Type },
                query.Expression,
                Expression.Quote(orderByExpression));

        return query.Provider.CreateQuery<T>(resultExpression);
    }

    public static IQueryable<T> Where<T>(this IQueryable<T> query, string column, object value,
        WhereOperation operation)
    {
        if (string.IsNullOrEmpty(column))
            return query;

        var parameter = Expression.Parameter(query.ElementType, "p");
        var memberAccess = column.Split('.')
            .Aggregate<string, MemberExpression>(null, (current, property) =>
                Expression.Property(current ?? (Expression)parameter, property));

        // Enums are parsed by name; other types go through ChangeType, e.g. "42" becomes Int32 42,
        // while "abc" for an Int32 member throws FormatException. A Nullable<X> member converts the
        // value as X.
        var valueType = Nullable.GetUnderlyingType(memberAccess.Type) ?? memberAccess.Type;
        // The constant is typed as the member itself, so a Nullable<int> member gets a
        // Nullable<int> constant and the binary expressions below have matching operand types.
        Expression ToConstant(object item) => Expression.Constant(valueType.IsEnum
            ? Enum.Parse(valueType, item.ToString())
            : Convert.ChangeType(item, valueType), memberAccess.Type);
        // Splits the data on commas and ORs one equality per item, so "1,2,3" on an Int32 member
        // gives p.X == 1 || p.X == 2 || p.X == 3.
        Expression IsIn() => value.ToString()!.Split(',')
            .Select(item => (Expression)Expression.Equal(memberAccess, ToConstant(item)))
            .Aggregate(Expression.OrElse);

        // "nu" and "nn" come with empty data and compare the member with null; "in" and "ni" take a
        // comma-separated list.
        var filter = operation is WhereOperation.IsNull or WhereOperation.IsNotNull
            or WhereOperation.In or WhereOperation.NotIn
            ? Expression.Constant(null)
            : ToConstant(value);

        // The null checks box the member to object so they build for any member type; a
        // non-nullable value member never boxes to null, so IsNull matches none of its rows. The
        // string operations call string methods on the member, which therefore has to be a string.
        // For the null checks the rule data is never read, so null data is accepted there.
        Expression condition = operation switch
        {
            WhereOperation.Equal => Expression.Equal(memberAccess, filter),
            WhereOperation.NotEqual => Expression.NotEqual(memberAccess, filter),
            WhereOperation.Contains => GetConditionWithStringMethod(memberAccess, "Contains", value),
            WhereOperation.NotContains => Expression.Not(
                GetConditionWithStringMethod(memberAccess, "Contains", value)),
            WhereOperation.LessOrEquals => Expression.LessThanOrEqual(memberAccess, filter),
            WhereOperation.Less => Expression.LessThan(memberAccess, filter),
            WhereOperation.Greater => Expression.GreaterThan(memberAccess, filter),
            WhereOperation.GreaterOrEquals => Expression.GreaterThanOrEqual(memberAccess, filter),
            WhereOperation.BeginWith => GetConditionWithStringMethod(memberAccess, "StartsWith", value),
            WhereOperation.DoesNotBeginWith => Expression.Not(
                GetConditionWithStringMethod(memberAccess, "StartsWith", value)),
            WhereOperation.EndWith => GetConditionWithStringMethod(memberAccess, "EndsWith", value),
            WhereOperation.DoesNotEndWith => Expression.Not(
                GetConditionWithStringMethod(memberAccess, "EndsWith", value)),
            WhereOperation.IsNull => Expression.Equal(Expression.Convert(memberAccess, typeof(object)), filter),
            WhereOperation.IsNotNull => Expression.NotEqual(Expression.Convert(memberAccess, typeof(object)), filter),
            WhereOperation.In => IsIn(),
            WhereOperation.NotIn => Expression.Not(IsIn()),
            _ => throw new ArgumentOutOfRangeException(nameof(operation), operation, null)
        };

        var whereCondition = Expression.Lambda(condition, parameter);

        var resultExpression =
            Expression.Call(typeof(Queryable),
                "Where",
                new[] { query.ElementType },
                query.Expression,
                whereCondition);
        
        return query.Provider.CreateQuery<T>(resultExpression);
    }

    /// <summary>
    /// Looks up the single-string overload of Contains, StartsWith or EndsWith and calls it on the
    /// member with the raw rule data, without the type conversion that ToConstant applies.
    /// </summary>
    private static MethodCallExpression GetConditionWithStringMethod(Expression memberAccess, string methodName, object value)
    {
        var method = typeof(string).GetMethod(methodName, new[] { typeof(string) }) ??
                     throw new InvalidOperationException();
        return Expression.Call(memberAccess, method, Expression.Constant(value));
    }

    public static IQueryable<T> GridQuery<T>(this IQueryable<T> query, GridSettings grid,
        string defaultSortColumn, ListSortDirection defaultDirection)
    {
        // A search without filters, or with filters the binder could not read, leaves the rows
        // unfiltered.
        if (grid.IsSearch && grid.Where != null)
        {
            // Only a groupOp of exactly "AND" chains the rules as successive Where calls. Any
            // other value, including "OR" or null, runs each rule alone against the unfiltered
            // query, concatenates the results onto an empty in-memory queryable and removes
            // duplicates with Distinct. Aggregate runs eagerly, so each rule sees the query as it
            // was before the assignment.
            if (grid.Where.groupOp == "AND")
                query = grid.Where!.rules!.Aggregate(query, (current, rule) =>
                    current.Where(rule.field, rule.data, rule.op));
            else
                query = grid.Where!.rules!.Select(rule => query.Where(rule.field, rule.data, rule.op))
                    .Aggregate(new List<T>().AsQueryable(), (current, t) => current.Concat(t)).Distinct();
        }

        // Sorting follows filtering and always runs, so results are ordered even when search is
        // off.
        query = query.OrderBy(grid.SortColumn, defaultSortColumn, grid.SortOrder, defaultDirection);

        return query;
    }
}
