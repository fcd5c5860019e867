/*
 * Audit contracts, each extending IBaseEntity: a creation time, a modification time that may be
 * null, and creating and updating user keys of any type.
 */
namespace CysaTo.Database.Abstractions.Entities.Audit;

public interface ICreatedAtEntity : IBaseEntity
{
    DateTime CreatedAt { get; set; }
}

public interface IModifiedAtEntity : IBaseEntity
{
    DateTime? ModifiedAt { get; set; }
}

public interface ICreatedByEntity<TUserKey> : IBaseEntity
{
    TUserKey CreatedBy { get; set; }
}

public interface IUpdatedByEntity<TUserKey> : IBaseEntity
{
    TUserKey UpdatedBy { get; set; }
}
