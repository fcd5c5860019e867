/*
 * Contracts for a Guid concurrency stamp, nullable deletion and archive times, and an Active flag,
 * all extending IBaseEntity.
 */
namespace CysaTo.Database.Abstractions.Entities.Structure;

public interface IConcurrentEntity : IBaseEntity
{
    Guid ConcurrencyStamp { get; set; }
}

public interface ISoftDeleteEntity : IBaseEntity
{
    DateTime? DeletedAt { get; set; }
}

public interface IArchivableEntity : IBaseEntity
{
    DateTime? ArchivedAt { get; set; }
}

public interface IActivableEntity : IBaseEntity
{
    bool Active { get; set; }
}
