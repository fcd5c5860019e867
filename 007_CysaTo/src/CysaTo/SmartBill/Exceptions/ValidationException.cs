/*
 * An exception that carries a message and offers no parameterless constructor.
 */
using System;

namespace CysaTo.SmartBill.Exceptions
{
    public class ValidationException : Exception
    {
        public ValidationException(string message) : base(message)
        {
        }
    }
}
