namespace CysaTo.Database.LinqToDb;

/// <summary>
/// Member names the helpers look for in an entity's mapping.
/// </summary>
public static class Constants
{
    public const string RowVersionEntityMemberName = "RowVersion";
    public const string ConcurrententityMemberName = "ConcurrencyStamp";
    public const string ModifiedDateMemberName = "ModifiedAt";
}
