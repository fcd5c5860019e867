/*
 * Exception types, each named for an entity member such as the primary key, Active or ArchivedAt;
 * only EntityPrimaryKeyNotFoundException accepts a message, and the rest use Exception's default.
 */
namespace CysaTo.Database.Abstractions.Exceptions;

public class EntityPrimaryKeyNotFoundException : Exception
{
    public EntityPrimaryKeyNotFoundException()
    {
    }

    public EntityPrimaryKeyNotFoundException(string message) : base(message)
    {
    }
}

public class EntityActiveNotFoundException : Exception;

public class EntityConcurrencyStampNotFoundException : Exception;

public class EntityArchivedAtNotFoundException : Exception;

public class EntityNoAnonymizablePropertiesException : Exception;

public class EntityAnonymizedAtNotFoundException : Exception;
