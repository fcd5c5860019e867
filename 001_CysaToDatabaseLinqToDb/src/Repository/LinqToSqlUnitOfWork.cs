/*
 * Implements a unit of work over one LinqToDB DataConnection, where writes run inside a connection
 * transaction that stays open until something commits it. Every write method first calls
 * SetTransaction or SetTransactionAsync, which opens a transaction only when the connection has
 * none, so consecutive inserts, updates and deletes share it until Flush, EndTransaction, a new
 * BeginTransaction or disposal commits. Deletes default to a soft delete that stamps DeletedAt and
 * updates the row. Reads return single lookups or deferred queries and open no transaction.
 * Disposal commits, closes and nulls the connection, after which every method guarded by
 * ThrowIfNull throws.
 */
using CysaTo.Database.Abstractions.Entities;
using CysaTo.Database.Abstractions.Entities.Structure;
using CysaTo.Database.Abstractions.Exceptions;
using CysaTo.Database.Abstractions.Repository;
using CysaTo.Database.LinqToDb.Exceptions;
using CysaTo.Database.LinqToDb.Extensions;
using LinqToDB;
using LinqToDB.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;

namespace CysaTo.Database.LinqToDb.Repository
{
    public class LinqToSqlUnitOfWork : IUnitOfWork
    {
        /// <summary>
        /// Becomes null after disposal; the null-forgiving uses below rely on ThrowIfNull having
        /// passed first.
        /// </summary>
        public DataConnection? DataConnection { get; protected set; }
        /// <summary>
        /// Tracks the transaction last opened through this class; it is not cleared by Flush, so
        /// GetCurrentTransaction only returns it while the connection still reports an open
        /// transaction.
        /// </summary>
        protected ITransactionBase? CurrentTransaction { get; private set; }

        public LinqToSqlUnitOfWork(DataConnection dataConnection)
        {
            dataConnection.ThrowIfNull();
            DataConnection = dataConnection;
        }

        /// <summary>
        /// Commits through the connection, not through CurrentTransaction; once the connection is
        /// disposed this does nothing, whereas FlushAsync throws.
        /// </summary>
        public void Flush()
        {
            DataConnection?.CommitTransaction();
        }

        public async Task FlushAsync(CancellationToken cancellationToken = default)
        {
            ThrowIfNull();
            await DataConnection!.CommitTransactionAsync(cancellationToken);
        }

        public ITransactionBase BeginTransaction()
        {
            ThrowIfNull();
            // An open transaction is committed rather than nested: after Insert(a) has implicitly
            // opened T1, calling this commits T1, making a permanent, and then opens T2.
            if (DataConnection!.Transaction is not null)
                DataConnection.CommitTransaction();
            var transaction = DataConnection.BeginTransaction();
            // The new transaction is only tracked and returned when the connection's transaction
            // object is also an ITransactionBase.
            if (transaction is not ITransactionBase trans)
                throw new GenericRepositoryException("Begin Transaction failed.");
            CurrentTransaction = trans;
            return trans;
        }

        public async Task<ITransactionBase> BeginTransactionAsync(CancellationToken cancellationToken = default)
        {
            ThrowIfNull();
            // Same rule as BeginTransaction: pending work in an open transaction is committed
            // before the new one starts.
            if (DataConnection!.Transaction is not null)
                await DataConnection.CommitTransactionAsync(cancellationToken);
            var transaction = await DataConnection.BeginTransactionAsync(cancellationToken);
            if (transaction is not ITransactionBase trans)
                throw new GenericRepositoryException("Begin Transaction failed.");
            CurrentTransaction = trans;
            return trans;
        }

        /// <summary>
        /// Commits and disposes the given transaction, which need not be the one this class tracks.
        /// </summary>
        public void EndTransaction(ITransactionBase transaction)
        {
            ThrowIfTransactionIsNull(transaction);
            transaction.Commit();
            transaction.Dispose();
            // Reference comparison, so ending some other transaction leaves the tracked one in
            // place.
            if (CurrentTransaction == transaction)
                CurrentTransaction = null;
            transaction = null!;
        }

        public async Task EndTransactionAsync(ITransactionBase transaction)
        {
            ThrowIfTransactionIsNull(transaction);
            await transaction.CommitAsync();
            await transaction.DisposeAsync();
            if (CurrentTransaction == transaction)
                CurrentTransaction = null;
            transaction = null!;
        }

        public ITransactionBase? GetCurrentTransaction()
        {
            ThrowIfNull();
            // Guards against returning a stale tracked transaction after the connection's own
            // transaction has been committed elsewhere.
            if (DataConnection!.Transaction is not null)
                return CurrentTransaction;
            return null;
        }

        public void Insert<TEntity>(TEntity entity) where TEntity : class, IBaseEntity, new()
        {
            // The first write opens the transaction and later writes reuse it, so Insert then
            // Update are committed together by one Flush.
            SetTransaction();
            DataConnection!.Insert(entity);
        }

        public async Task InsertAsync<TEntity>(TEntity entity, CancellationToken cancellationToken = default) where TEntity : class, IBaseEntity, new()
        {
            await SetTransactionAsync();
            await DataConnection!.InsertAsync(entity, token: cancellationToken);
        }

        public void InsertRange<TEntity>(IList<TEntity> entities) where TEntity : class, IBaseEntity, new()
        {
            // The transaction is opened even for an empty list; each entity is then inserted with
            // its own statement, in list order.
            SetTransaction();
            foreach (var entity in entities)
                DataConnection!.Insert(entity);
        }

        public async Task InsertRangeAsync<TEntity>(IList<TEntity> entities, CancellationToken cancellationToken = default) where TEntity : class, IBaseEntity, new()
        {
            await SetTransactionAsync();
            foreach (var entity in entities)
                await DataConnection!.InsertAsync(entity, token: cancellationToken);
        }

        public void Update<TEntity>(TEntity entity) where TEntity : class, IBaseEntity, new()
        {
            SetTransaction();
            DataConnection!.Update(entity);
        }

        public async Task UpdateAsync<TEntity>(TEntity entity, CancellationToken cancellationToken = default) where TEntity : class, IBaseEntity, new()
        {
            await SetTransactionAsync();
            await DataConnection!.UpdateAsync(entity, token: cancellationToken);
        }

        public void UpdateRange<TEntity>(IList<TEntity> entities) where TEntity : class, IBaseEntity, new()
        {
            SetTransaction();
            foreach (var entity in entities)
                DataConnection!.Update(entity);
        }

        public async Task UpdateRangeAsync<TEntity>(IList<TEntity> entities, CancellationToken cancellationToken = default) where TEntity : class, IBaseEntity, new()
        {
            await SetTransactionAsync();
            foreach (var entity in entities)
                await DataConnection!.UpdateAsync(entity, token: cancellationToken);
        }

        /// <summary>
        /// With forceDelete the row is removed; otherwise only entities implementing
        /// ISoftDeleteEntity are marked deleted, and any other entity is left untouched without an
        /// error.
        /// </summary>
        public void Delete<TEntity>(TEntity entity, bool forceDelete = false) where TEntity : class, IBaseEntity, new()
        {
            SetTransaction();
            if (forceDelete)
            {
                DataConnection!.Delete(entity);
                return;
            }

            if (entity is not ISoftDeleteEntity softDelete) return;
            // Local time is stored, and the row stays in the table with only its DeletedAt changed
            // by the following Update.
            softDelete.DeletedAt = DateTime.Now;
            DataConnection!.Update(entity);
        }

        public async Task DeleteAsync<TEntity>(TEntity entity, bool forceDelete = false, CancellationToken cancellationToken = default) where TEntity : class, IBaseEntity, new()
        {
            await SetTransactionAsync();
            if (forceDelete)
            {
                await DataConnection!.DeleteAsync(entity, token: cancellationToken);
                return;
            }

            if (entity is not ISoftDeleteEntity softDelete) return;
            softDelete.DeletedAt = DateTime.Now;
            await DataConnection!.UpdateAsync(entity, token: cancellationToken);
        }

        public void DeleteRange<TEntity>(IList<TEntity> entities, bool forceDelete = false) where TEntity : class, IBaseEntity, new()
        {
            SetTransaction();
            foreach (var entity in entities)
            {
                if (forceDelete)
                {
                    DataConnection!.Delete(entity);
                    continue;
                }

                // Per entity, the same rule as Delete: non-soft-delete entities are skipped
                // silently when forceDelete is false, while the rest of the list is still
                // processed.
                if (entity is not ISoftDeleteEntity softDelete) continue;
                softDelete.DeletedAt = DateTime.Now;
                DataConnection!.Update(entity);
            }
        }

        public async Task DeleteRangeAsync<TEntity>(IList<TEntity> entities, bool forceDelete = false, CancellationToken cancellationToken = default) where TEntity : class, IBaseEntity, new()
        {
            await SetTransactionAsync();
            foreach (var entity in entities)
            {
                if (forceDelete)
                {
                    await DataConnection!.DeleteAsync(entity, token: cancellationToken);
                    continue;
                }

                // Soft-delete rule as in DeleteRange; entities not implementing ISoftDeleteEntity
                // are skipped while the rest of the list is still processed.
                if (entity is not ISoftDeleteEntity softDelete) continue;
                softDelete.DeletedAt = DateTime.Now;
                await DataConnection!.UpdateAsync(entity, token: cancellationToken);
            }
        }

        public TEntity? GetById<TEntity, TKey>(TKey id) where TEntity : class, IBaseEntity, new()
        {
            ThrowIfNull();
            // A null id yields null without a query; the lookup itself is done by the FindById
            // extension.
            return id == null ? default : DataConnection!.FindById<TEntity>(id);
        }

        public async Task<TEntity?> GetByIdAsync<TEntity, TKey>(TKey id, CancellationToken cancellationToken = default)
            where TEntity : class, IBaseEntity, new()
        {
            ThrowIfNull();
            return id == null ? default : await DataConnection!.FindByIdAsync<TEntity>(id, cancellationToken);
        }

        public IQueryable<TEntity> GetByExpression<TEntity>(Expression<Func<TEntity, bool>> filter)
            where TEntity : class, IBaseEntity, new()
        {
            ThrowIfNull();
            // The filter is only composed here; the query runs when the caller enumerates it, on
            // this connection and in whatever transaction it then has open.
            return DataConnection!.GetTable<TEntity>().Where(filter);
        }

        public IQueryable<TEntity> GetAll<TEntity>() where TEntity : class, IBaseEntity, new()
        {
            ThrowIfNull();
            // Also deferred, and includes soft-deleted rows because no DeletedAt filter is
            // applied.
            return DataConnection!.GetTable<TEntity>().AsQueryable();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposing) return;
            // Because DataConnection is nulled in the finally block, a second Dispose or
            // DisposeAsync returns here and does nothing.
            if (DataConnection == null) return;
            // Pending writes are committed, not rolled back, before the connection is closed; the
            // connection is closed even when the commit throws.
            try
            {
                DataConnection!.CommitTransaction();
            }
            finally
            {
                DataConnection.Dispose();
                DataConnection = null!;
            }
        }

        public async ValueTask DisposeAsync()
        {
            await DisposeAsync(true);
            GC.SuppressFinalize(this);
        }

        public async ValueTask DisposeAsync(bool disposing)
        {
            if (!disposing) return;
            // Also makes repeated async disposal a no-op once the connection has been nulled.
            if (DataConnection == null) return;
            // Same order as Dispose(bool): commit first, then dispose, even when the commit throws.
            try
            {
                await DataConnection!.CommitTransactionAsync();
            }
            finally
            {
                await DataConnection.DisposeAsync();
                DataConnection = null!;
            }
        }

        /// <summary>
        /// Shared guard for the public members that need the connection, so calls after disposal
        /// fail with a repository exception rather than a null reference.
        /// </summary>
        private void ThrowIfNull()
        {
            if (DataConnection is null)
                throw new GenericRepositoryException(DatabaseErrorMessages.MissingUnitOfWork);
        }

        private static void ThrowIfTransactionIsNull(ITransactionBase? transaction)
        {
            if (transaction is null)
                throw new GenericRepositoryException(DatabaseErrorMessages.TransactionIsNull);
        }

        private void SetTransaction()
        {
            ThrowIfNull();
            // Lazy opening: only when the connection has no transaction is a new one begun, making
            // it the one later writes share.
            if (DataConnection!.Transaction is null)
            {
                var createTransaction = DataConnection.BeginTransaction();
                // If the transaction object is not an ITransactionBase, CurrentTransaction becomes
                // null while the connection transaction still stays open for the following writes.
                CurrentTransaction = createTransaction as ITransactionBase;
            }
        }

        private async Task SetTransactionAsync()
        {
            ThrowIfNull();
            // Returns early so an existing transaction, whether opened here or by
            // BeginTransactionAsync, is reused.
            if (DataConnection!.Transaction is not null) return;
            var createTransaction = await DataConnection.BeginTransactionAsync();
            CurrentTransaction = createTransaction as ITransactionBase;
        }
    }
}
