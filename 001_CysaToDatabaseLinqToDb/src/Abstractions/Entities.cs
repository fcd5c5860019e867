namespace CysaTo.Database.Abstractions.Entities;

/// <summary>
/// Marker for every entity the helpers accept.
/// </summary>
public interface IBaseEntity
{
}

public interface IPrimaryKeyEntity<TKey> : IBaseEntity
{
    TKey Id { get; set; }
}
