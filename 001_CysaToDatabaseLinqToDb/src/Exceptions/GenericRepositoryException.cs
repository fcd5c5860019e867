/*
 * A repository exception that requires a message, two constant error texts, and a null guard whose
 * ArgumentNullException names the parameter value rather than the caller's variable.
 */
namespace CysaTo.Database.LinqToDb.Exceptions;

public class GenericRepositoryException : Exception
{
    public GenericRepositoryException(string message) : base(message)
    {
    }
}

public static class DatabaseErrorMessages
{
    public const string MissingUnitOfWork = "The unit of work has no data connection: it was disposed or never given one.";
    public const string TransactionIsNull = "The transaction is null.";
}

public static class GuardExtensions
{
    public static void ThrowIfNull<T>(this T? value) where T : class
    {
        ArgumentNullException.ThrowIfNull(value);
    }
}
