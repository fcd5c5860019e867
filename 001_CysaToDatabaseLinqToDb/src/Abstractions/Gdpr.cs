namespace CysaTo.Database.Abstractions.Entities.Gdpr;

public interface IAnonymizableEntity : IBaseEntity
{
    DateTime? AnonymizedAt { get; set; }
}

public interface IGdprAcceptedAtEntity : IBaseEntity
{
    DateTime? GdprAcceptedAt { get; set; }
}

/// <summary>
/// A member to anonymize: strings are masked, and a long under the Cnp type gets a new random code.
/// </summary>
public class AnonymizableProperty
{
    public string PropertyName { get; set; }
    public Type PropertyType { get; set; }
}

public static class AnonymizablePropertyExtensions
{
    /// <summary>
    /// One entry a property name, the first given winning; a null list gives an empty one.
    /// </summary>
    public static List<AnonymizableProperty> MergeAnonymizableProperties<TEntity>(this IList<AnonymizableProperty> properties)
        where TEntity : class, IAnonymizableEntity, new()
    {
        return properties?.DistinctBy(p => p.PropertyName).ToList() ?? new List<AnonymizableProperty>();
    }
}
