/*
 * An exception type that can only be built with a message.
 */
using System;

namespace CysaTo.Common.Encryption;

public class FileEncryptionException : Exception
{
    public FileEncryptionException(string message)
        : base(message)
    {
    }
}
