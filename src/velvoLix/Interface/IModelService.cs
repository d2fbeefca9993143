/*
 * Generic data-access contract for xModel types. Writes come in sync and Task pairs that take
 * isSaveChange and a transaction. Query-shaping calls such as Where, OrderBy, Top, Skip, Include
 * and Distinct return the service itself, so they chain until a terminal call (ToList, First,
 * Last, Min, Max, Any, Count) produces values. xDynamicFormService uses it this way as new
 * xFieldService(context).Where(...).ToList().
 */
using Microsoft.EntityFrameworkCore.Storage;
using Serilog.Events;
using System.Linq.Expressions;
using xBasic.Common;
using velvoLix.Model.Basic;

namespace velvoLix.Interface
{
    /// <summary>
    /// T is limited to xModel, so every service works on types that derive from that base.
    /// </summary>
    public interface IModelService<T> where T : xModel
    {
        /// <summary>
        /// Each write has a sync form and a Task form that take the same arguments.
        /// </summary>
        xResult Insert(T t, bool isSaveChange = true, IDbContextTransaction? transaction = null, LogEventLevel eventLevel = LogEventLevel.Verbose);
        Task<xResult> InsertAsync(T t, bool isSaveChange = true, IDbContextTransaction? transaction = null, LogEventLevel eventLevel = LogEventLevel.Verbose);

        xResult Update(T t, bool isSaveChange = true, IDbContextTransaction? transaction = null, LogEventLevel eventLevel = LogEventLevel.Verbose);
        Task<xResult> UpdateAsync(T t, bool isSaveChange = true, IDbContextTransaction? transaction = null, LogEventLevel eventLevel = LogEventLevel.Verbose);

        xResult Delete(T t, bool isSaveChange = true, IDbContextTransaction? transaction = null, LogEventLevel eventLevel = LogEventLevel.Verbose);
        Task<xResult> DeleteAsync(T t, bool isSaveChange = true, IDbContextTransaction? transaction = null, LogEventLevel eventLevel = LogEventLevel.Verbose);

        xResult DeleteById(Guid id, bool isSaveChange = true, IDbContextTransaction? transaction = null, LogEventLevel eventLevel = LogEventLevel.Verbose);
        Task<xResult> DeleteByIdAsync(Guid id, bool isSaveChange = true, IDbContextTransaction? transaction = null, LogEventLevel eventLevel = LogEventLevel.Verbose);

        /// <summary>
        /// GetById is declared non-nullable, while GetByIdAsync returns T?, so only the async form
        /// signals a missing row with null.
        /// </summary>
        T GetById(Guid id, LogEventLevel eventLevel = LogEventLevel.Verbose);
        Task<T?> GetByIdAsync(Guid id, LogEventLevel eventLevel = LogEventLevel.Verbose);

        /// <summary>
        /// These return IModelService&lt;T&gt; instead of results, so further filters or a terminal
        /// call can follow.
        /// </summary>
        IModelService<T> OrderBy<TKey>(Expression<Func<T, TKey>> expression);
        IModelService<T> OrderByDescending<TKey>(Expression<Func<T, TKey>> expression);
        IModelService<T> Top(int count);
        IModelService<T> Skip(int count);
        List<T> ToList(LogEventLevel eventLevel = LogEventLevel.Verbose);
        Task<List<T>> ToListAsync(LogEventLevel eventLevel = LogEventLevel.Verbose);
        IModelService<T> ResetTable();
        /// <summary>
        /// The Func&lt;T, int, Tout&gt; overloads pass an int alongside each element, the shape of
        /// LINQ's indexed Select. ToListMany flattens one IEnumerable per element, like SelectMany.
        /// </summary>
        List<Tout> ToList<Tout>(Expression<Func<T, Tout>> expression, LogEventLevel eventLevel = LogEventLevel.Verbose);
        List<Tout> ToList<Tout>(Expression<Func<T, int, Tout>> expression, LogEventLevel eventLevel = LogEventLevel.Verbose);
        Task<List<Tout>> ToListAsync<Tout>(Expression<Func<T, Tout>> expression, LogEventLevel eventLevel = LogEventLevel.Verbose);
        Task<List<Tout>> ToListAsync<Tout>(Expression<Func<T, int, Tout>> expression, LogEventLevel eventLevel = LogEventLevel.Verbose);
        List<Tout> ToListMany<Tout>(Expression<Func<T, IEnumerable<Tout>>> expression, LogEventLevel eventLevel = LogEventLevel.Verbose);
        Task<List<Tout>> ToListManyAsync<Tout>(Expression<Func<T, IEnumerable<Tout>>> expression, LogEventLevel eventLevel = LogEventLevel.Verbose);

        IModelService<T> Where(Expression<Func<T, bool>> expression);
        IModelService<T> DistinctBy<Tout>(Expression<Func<T, Tout>> expression);
        IModelService<T> Distinct<Tout>();
        IModelService<T> Include(string IncludePath);
        /// <summary>
        /// Min and Max return the projected value as Tout?, while MinBy and MaxBy return the whole
        /// element as T?.
        /// </summary>
        Tout? Min<Tout>(Expression<Func<T, Tout>> expression);
        Task<Tout?> MinAsync<Tout>(Expression<Func<T, Tout>> expression);
        T? MinBy<Tout>(Expression<Func<T, Tout>> expression);
        /// <summary>
        /// First and Last are declared to return T, and the OrDefault forms return T?.
        /// </summary>
        T First(LogEventLevel eventLevel = LogEventLevel.Verbose);
        Task<T> FirstAsync(LogEventLevel eventLevel = LogEventLevel.Verbose);
        T First(Expression<Func<T, bool>> expression, LogEventLevel eventLevel = LogEventLevel.Verbose);
        Task<T> FirstAsync(Expression<Func<T, bool>> expression, LogEventLevel eventLevel = LogEventLevel.Verbose);
        T? FirstOrDefault(LogEventLevel eventLevel = LogEventLevel.Verbose);
        Task<T?> FirstOrDefaultAsync(LogEventLevel eventLevel = LogEventLevel.Verbose);
        T? FirstOrDefault(Expression<Func<T, bool>> expression, LogEventLevel eventLevel = LogEventLevel.Verbose);
        Task<T?> FirstOrDefaultAsync(Expression<Func<T, bool>> expression, LogEventLevel eventLevel = LogEventLevel.Verbose);
        Tout? Max<Tout>(Expression<Func<T, Tout>> expression);
        Task<Tout?> MaxAsync<Tout>(Expression<Func<T, Tout>> expression);
        T? MaxBy<Tout>(Expression<Func<T, Tout>> expression);
        T Last(LogEventLevel eventLevel = LogEventLevel.Verbose);
        Task<T> LastAsync(LogEventLevel eventLevel = LogEventLevel.Verbose);
        T Last(Expression<Func<T, bool>> expression, LogEventLevel eventLevel = LogEventLevel.Verbose);
        Task<T> LastAsync(Expression<Func<T, bool>> expression, LogEventLevel eventLevel = LogEventLevel.Verbose);
        T? LastOrDefault(LogEventLevel eventLevel = LogEventLevel.Verbose);
        Task<T?> LastOrDefaultAsync(LogEventLevel eventLevel = LogEventLevel.Verbose);
        T? LastOrDefault(Expression<Func<T, bool>> expression, LogEventLevel eventLevel = LogEventLevel.Verbose);
        Task<T?> LastOrDefaultAsync(Expression<Func<T, bool>> expression, LogEventLevel eventLevel = LogEventLevel.Verbose);

        /// <summary>
        /// Any, All and Count take no LogEventLevel, unlike the list and First/Last calls.
        /// </summary>
        bool Any(Expression<Func<T, bool>> expression);
        Task<bool> AnyAsync(Expression<Func<T, bool>> expression);
        bool All(Expression<Func<T, bool>> expression);
        Task<bool> AllAsync(Expression<Func<T, bool>> expression);
        int Count(Expression<Func<T, bool>> expression);
        int Count();
        Task<int> CountAsync(Expression<Func<T, bool>> expression);
        Task<int> CountAsync();
    }
}
