/*
 * Contract for a unit of work over reference-type entities that implement IBaseEntity and have a
 * parameterless constructor. Each write and read comes in a synchronous and an asynchronous form,
 * and the async ones take an optional cancellation token. A transaction begins as an
 * ITransactionBase handle that is later passed back to EndTransaction. The unit is disposable in
 * both ways, so callers scope it with using.
 */
using System.Linq.Expressions;
using CysaTo.Database.Abstractions.Entities;

namespace CysaTo.Database.Abstractions.Repository;

public interface IUnitOfWork : IDisposable, IAsyncDisposable
{
    void Flush();
    Task FlushAsync(CancellationToken cancellationToken = default);
    /// <summary>
    /// EndTransaction or EndTransactionAsync expects this same handle back.
    /// </summary>
    ITransactionBase BeginTransaction();
    Task<ITransactionBase> BeginTransactionAsync(CancellationToken cancellationToken = default);
    void EndTransaction(ITransactionBase transaction);
    Task EndTransactionAsync(ITransactionBase transaction);
    /// <summary>
    /// The signature allows null, so callers must check before they use the result.
    /// </summary>
    ITransactionBase? GetCurrentTransaction();
    void Insert<TEntity>(TEntity entity) where TEntity : class, IBaseEntity, new();
    Task InsertAsync<TEntity>(TEntity entity, CancellationToken cancellationToken = default) where TEntity : class, IBaseEntity, new();
    void InsertRange<TEntity>(IList<TEntity> entities) where TEntity : class, IBaseEntity, new();
    Task InsertRangeAsync<TEntity>(IList<TEntity> entities, CancellationToken cancellationToken = default) where TEntity : class, IBaseEntity, new();
    void Update<TEntity>(TEntity entity) where TEntity : class, IBaseEntity, new();
    Task UpdateAsync<TEntity>(TEntity entity, CancellationToken cancellationToken = default) where TEntity : class, IBaseEntity, new();
    void UpdateRange<TEntity>(IList<TEntity> entities) where TEntity : class, IBaseEntity, new();
    Task UpdateRangeAsync<TEntity>(IList<TEntity> entities, CancellationToken cancellationToken = default) where TEntity : class, IBaseEntity, new();
    /// <summary>
    /// forceDelete defaults to false, so the forced form is used only when a caller passes true.
    /// </summary>
    void Delete<TEntity>(TEntity entity, bool forceDelete = false) where TEntity : class, IBaseEntity, new();
    Task DeleteAsync<TEntity>(TEntity entity, bool forceDelete = false, CancellationToken cancellationToken = default) where TEntity : class, IBaseEntity, new();
    void DeleteRange<TEntity>(IList<TEntity> entities, bool forceDelete = false) where TEntity : class, IBaseEntity, new();
    Task DeleteRangeAsync<TEntity>(IList<TEntity> entities, bool forceDelete = false, CancellationToken cancellationToken = default) where TEntity : class, IBaseEntity, new();
    /// <summary>
    /// TKey is unconstrained and separate from TEntity, so both must be given explicitly, as in
    /// GetById&lt;Customer, int&gt;(1), and the result may be null.
    /// </summary>
    TEntity? GetById<TEntity, TKey>(TKey id) where TEntity : class, IBaseEntity, new();
    Task<TEntity?> GetByIdAsync<TEntity, TKey>(TKey id, CancellationToken cancellationToken = default) where TEntity : class, IBaseEntity, new();
    /// <summary>
    /// The result is an IQueryable, so the filter runs only when the query is enumerated.
    /// </summary>
    IQueryable<TEntity> GetByExpression<TEntity>(Expression<Func<TEntity, bool>> filter) where TEntity : class, IBaseEntity, new();
    IQueryable<TEntity> GetAll<TEntity>() where TEntity : class, IBaseEntity, new();
}
