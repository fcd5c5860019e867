/*
 * Soft-deletes and restores entities by building LinqToDB update statements that match a row by
 * primary key and by whether DeletedAt is currently null. The public methods check their arguments
 * for null, then call a private builder that returns an IUpdatable, which they run with Update or
 * UpdateAsync and whose row count they return. Both builders share the primary-key query and the
 * concurrency step. For IConcurrentEntity types with a matching column, that step writes a new
 * Guid to the row and to the entity.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using CysaTo.Database.Abstractions.Entities.Audit;
using CysaTo.Database.Abstractions.Entities.Structure;
using CysaTo.Database.Abstractions.Exceptions;
using LinqToDB;
using LinqToDB.Common;
using LinqToDB.Linq;
using LinqToDB.Mapping;

namespace CysaTo.Database.LinqToDb.Extensions {
  public static class SoftDeleteExtensions {
    public static async Task<int> SoftDeleteAsync<TEntity>(
      this IDataContext dataContext, TEntity entity, bool updateAllFields = false, bool useUtc = false, CancellationToken cancellationToken = default
    ) where TEntity : class, ISoftDeleteEntity, new() {
      LinqToDbHelpers.NullGuard(dataContext, entity);

      // The builder only builds the statement; nothing is sent to the database until Update or
      // UpdateAsync runs on the next line.
      var (update, deleteTime) = GetSoftDeleteUpdatable(dataContext, entity, updateAllFields, useUtc);
      var result = await update.UpdateAsync(cancellationToken).ConfigureAwait(Configuration.ContinueOnCapturedContext);
      // DeletedAt is copied onto the entity after the update and regardless of its result, so a 0
      // row count still leaves the entity carrying the new time.
      entity.DeletedAt = deleteTime;

      return result;
    }

    public static int SoftDelete<TEntity>(
      this IDataContext dataContext, TEntity entity, bool updateAllFields = false, bool useUtc = false
    ) where TEntity : class, ISoftDeleteEntity, new() {
      LinqToDbHelpers.NullGuard(dataContext, entity);

      var (update, deleteTime) = GetSoftDeleteUpdatable(dataContext, entity, updateAllFields, useUtc);
      var result = update.Update();
      entity.DeletedAt = deleteTime;

      return result;
    }

    /// <summary>
    /// Matching only rows whose DeletedAt is null means a second call on an already deleted row
    /// affects 0 rows and keeps the first deletion time in the database.
    /// </summary>
    private static (IUpdatable<TEntity> Update, DateTime DeleteTime) GetSoftDeleteUpdatable<TEntity>(this IDataContext dataContext, TEntity entity, bool updateAllFields = false, bool useUtc = false) where TEntity : class, ISoftDeleteEntity, new() {
      var descriptor = dataContext.MappingSchema.GetEntityDescriptor(typeof(TEntity));
      var param = Expression.Parameter(typeof(TEntity));

      var query = GetQueryableByPrimaryKey(dataContext, param, entity)
        .Where(i => i.DeletedAt == null);
      
      // One timestamp is taken here and used for both the column and the returned value, so the
      // database and the entity hold the same time.
      var deletedTime = useUtc ? DateTime.UtcNow : DateTime.Now;
      
      var update = query.AsQueryable().Set(i => i.DeletedAt, deletedTime);
      // The concurrency Guid must be added before the loop below, which skips that member so the
      // entity's old value cannot replace it.
      update = AddConcurrentUpdatable(entity, descriptor, param, update);
      
      if(!updateAllFields) return (update, deletedTime);

      // Concurrency members and DeletedAt are skipped so the entity's values do not overwrite the
      // fresh Guid and deletion time set above. The primary key is the match condition, and
      // columns marked SkipOnUpdate are never written.
      var columns = descriptor.Columns
        .Where(c => c.MemberName is not Constants.RowVersionEntityMemberName 
                    and not Constants.ConcurrententityMemberName
                    and not nameof(ISoftDeleteEntity.DeletedAt)
                    && !c.IsPrimaryKey
                    && !c.SkipOnUpdate);
      
      foreach (var column in columns) {
        // Each remaining column becomes a lambda such as i => (object)i.Name, so Set can target it
        // by member name; its value is read from the entity while the statement is built.
        var exp = Expression.Lambda<Func<TEntity, object?>>( 
          Expression.Convert(Expression.PropertyOrField(param, column.MemberName), typeof(object)), param);
        
        var value = column.MemberAccessor.GetValue(entity);
        
        update = update.Set(exp, value);
      }
      
      return (update, deletedTime);
    }

    public static int Restore<TEntity>(
      this IDataContext dataContext, TEntity entity, bool useUtc = false
    ) where TEntity : class, ISoftDeleteEntity, new() {
      LinqToDbHelpers.NullGuard(dataContext, entity);

      return GetRestoreUpdatable(dataContext, entity, useUtc).Update();
    }

    public static async Task<int> RestoreAsync<TEntity>(
      this IDataContext dataContext, TEntity entity, bool useUtc = false, CancellationToken cancellationToken = default
    ) where TEntity : class, ISoftDeleteEntity, new() {
      LinqToDbHelpers.NullGuard(dataContext, entity);

      return await GetRestoreUpdatable(dataContext, entity, useUtc).UpdateAsync(cancellationToken);
    }

    /// <summary>
    /// The filter matches only deleted rows, so restoring a row that is not deleted affects 0 rows;
    /// DeletedAt is set to null in the database only.
    /// </summary>
    private static IUpdatable<TEntity> GetRestoreUpdatable<TEntity>(this IDataContext dataContext, TEntity entity, bool useUtc = false) where TEntity : class, ISoftDeleteEntity, new() {
      var descriptor = dataContext.MappingSchema.GetEntityDescriptor(typeof(TEntity));
      var param = Expression.Parameter(typeof(TEntity));

      var query = GetQueryableByPrimaryKey(dataContext, param, entity)
        .Where(i => i.DeletedAt != null);
      
      var param2 = Expression.Parameter(typeof(TEntity));
      var update = query.AsQueryable().Set(Expression.Lambda<Func<TEntity, DateTime?>>(
        Expression.Property(param2, nameof(ISoftDeleteEntity.DeletedAt)), param2 
      ), null as DateTime?);

      update = AddConcurrentUpdatable(entity, descriptor, param, update);

      // ModifiedAt is stamped only when the entity's value is null and a column named by
      // Constants.ModifiedDateMemberName is mapped. For example, a null ModifiedAt makes both the
      // column and the entity get the current time, while an existing value is left alone in both.
      if (entity is IModifiedAtEntity {
            ModifiedAt: null
          } modifiedAtEntity) {

        var modifiedColumn = descriptor.Columns.FirstOrDefault((c) => c.MemberName == Constants.ModifiedDateMemberName);
        
        if (modifiedColumn is not null) {
          var exp = Expression.Lambda<Func<TEntity, object?>>( 
            Expression.Convert(Expression.PropertyOrField(param, modifiedColumn.MemberName), typeof(object)), param);

          var now = useUtc ? DateTime.UtcNow : DateTime.Now;

          modifiedAtEntity.ModifiedAt = now;

          update = update.Set(exp, now);
          modifiedColumn.MemberAccessor.SetValue(entity, now);
        }
      }

      return update;
    }

    private static IQueryable<TEntity> GetQueryableByPrimaryKey<TEntity>(IDataContext dataContext, ParameterExpression param, TEntity entity) where TEntity : class, ISoftDeleteEntity, new() {
      // Every key column is matched, so a composite key marks only the entity's own row. An
      // entity with no mapped key throws EntityPrimaryKeyNotFoundException before any query is
      // built.
      var primaryKeyColumn = LinqToDbHelpers.GetPrimaryKeyColumnDescriptor<TEntity>(dataContext)
        ?? throw new EntityPrimaryKeyNotFoundException();
      
      // The predicate is built on the caller's parameter, the same one the later Set lambdas use.
      var exp = Expression.Lambda<Func<TEntity, bool>>(
        LinqToDbHelpers.PrimaryKeyFilter(dataContext.MappingSchema.GetEntityDescriptor(typeof(TEntity)), param, entity), param);

      return dataContext.GetTable<TEntity>().AsQueryable().Where(exp);
    }

    private static IUpdatable<TEntity> AddConcurrentUpdatable<TEntity>(TEntity entity, EntityDescriptor descriptor, ParameterExpression param, IUpdatable<TEntity> update) where TEntity : class, ISoftDeleteEntity, new() {
      // Entities that are not IConcurrentEntity, or that have no column with the concurrency
      // member name, get no new Guid.
      if (entity is not IConcurrentEntity) return update;
      
      var rowVersionColumn = descriptor.Columns.FirstOrDefault(c => c.MemberName == Constants.ConcurrententityMemberName);
      if (rowVersionColumn is null) return update;

      var exp = Expression.Lambda<Func<TEntity, object?>>( 
        Expression.Convert(Expression.PropertyOrField(param, rowVersionColumn.MemberName), typeof(object)), param);

      // The Guid is stored on the entity while the statement is built, before it runs, so the
      // entity holds it even when the update matches no row.
      var newGuid = Guid.NewGuid();
          
      update = update.Set(exp, newGuid);
      rowVersionColumn.MemberAccessor.SetValue(entity, newGuid);
      
      return update;
    }
  }
}
