/*
 * An exception that carries a message and offers no parameterless constructor.
 */
using System;

namespace CysaTo.SmartBill.Exceptions
{
    public class ServerException : Exception
    {
        public ServerException(string message) : base(message)
        {
        }
    }
}
