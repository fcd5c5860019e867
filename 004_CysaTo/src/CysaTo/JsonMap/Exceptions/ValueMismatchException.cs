using System;

namespace CysaTo.JsonMap.Exceptions
{
    /// <summary>
    /// Raised when a key exists but its value fails the predicate; the message names that key.
    /// </summary>
    public class ValueMismatchException : Exception
    {
        public ValueMismatchException(string property) : base($"The attribute '{property}' does not match")
        {
        }
    }
    
    public class ValueNotFoundException : Exception
    {
        public ValueNotFoundException(string property) : base($"Could not find a JToken under '{property}'")
        {
        }
    }

    /// <summary>
    /// Raised when a required key is absent; the message names that key.
    /// </summary>
    public class MissingFieldException : Exception
    {
        public MissingFieldException(string property) : base($"The attribute '{property}' is missing")
        {
        }
    }
}
