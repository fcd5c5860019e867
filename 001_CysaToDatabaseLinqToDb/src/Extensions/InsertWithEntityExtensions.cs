using System;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using CysaTo.Database.Abstractions.Entities;
using LinqToDB;

namespace CysaTo.Database.LinqToDb.Extensions
{
    /// <summary>
    /// Extension methods that insert an entity and return the row read back from the database, so
    /// database-generated values are filled in.
    /// </summary>
    public static class InsertWithEntityExtensions
    {
        /// <summary>
        /// Inserts the object using InsertWithIdentity and then re-request the inserted entity
        /// </summary>
        /// <param name="dc">this</param>
        /// <param name="obj">Object to insert</param>
        /// <typeparam name="TEntity">Type of table/entity</typeparam>
        /// <returns>Returns the object with Identity column(s)</returns>
        public static TEntity InsertWithEntity<TEntity>(
            this IDataContext dc, TEntity obj)
            where TEntity : class, IBaseEntity, new()
        {
            LinqToDbHelpers.NullGuard(dc, obj);

            // The key column is looked up before the insert, so a type with no primary-key column
            // makes First throw before any row is written.
            var entityDescriptor = dc.MappingSchema.GetEntityDescriptor(typeof(TEntity));

            var param = Expression.Parameter(typeof(TEntity));
            // With a composite key, only the first key column found is used in the filter.
            var identity = entityDescriptor.Columns
                .First(c => c.IsPrimaryKey);

            var entityField = Expression.PropertyOrField(param, identity.MemberName);

            // The returned identity value (a long on SQLite) is converted to the key member's type
            // and compared against it in the read-back filter.
            var keyEntity = dc.InsertWithIdentity(obj);

            var query = dc.GetTable<TEntity>()
                .Where(Expression
                    .Lambda<Func<TEntity, bool>>(Expression.Equal(entityField, Expression.Convert(Expression.Constant(keyEntity), entityField.Type)),
                        param)
                )
                .FirstOrDefault();

            // Null when no row matches the returned key.
            return query;
        }
        
        
        /// <summary>
        /// Inserts the object using InsertWithIdentityAsync and then re-request the inserted entity
        /// </summary>
        /// <param name="dc">this</param>
        /// <param name="obj">Object to insert</param>
        /// <typeparam name="TEntity">Type of table/entity</typeparam>
        /// <returns>Returns the object with Identity column(s)</returns>
        public static async Task<TEntity> InsertWithEntityAsync<TEntity>(
            this IDataContext dc, TEntity obj, CancellationToken cancellationToken = default)
            where TEntity : class, IBaseEntity, new()
        {
            LinqToDbHelpers.NullGuard(dc, obj);

            // As in the synchronous version, the key is found before anything is inserted.
            var entityDescriptor = dc.MappingSchema.GetEntityDescriptor(typeof(TEntity));

            var param = Expression.Parameter(typeof(TEntity));
            var identity = entityDescriptor.Columns
                .First(c => c.IsPrimaryKey);

            var entityField = Expression.PropertyOrField(param, identity.MemberName);

            var keyEntity = await dc.InsertWithIdentityAsync(obj, token: cancellationToken);

            var query = await dc.GetTable<TEntity>()
                .Where(Expression
                    .Lambda<Func<TEntity, bool>>(Expression.Equal(entityField, Expression.Convert(Expression.Constant(keyEntity), entityField.Type)),
                        param)
                )
                .FirstOrDefaultAsync(cancellationToken);

            return query;
        }
    }
}
