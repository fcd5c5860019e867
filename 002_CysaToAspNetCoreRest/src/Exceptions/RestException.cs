/*
 * Builds an exception whose user message and log message come either from a localizer keyed by a
 * message id or from caller-supplied strings. Parameters are filled into the user message by
 * composite formatting.
 */
using System;
using System.Runtime.Serialization;
using Microsoft.Extensions.Localization;

namespace CysaTo.AspNetCore.Rest.Exceptions;

[Serializable]
public class RestException : Exception
{
    private readonly object?[] _parameters;
    private readonly string _message;
    private readonly string? _logMessage;

    public object?[] Parameters => _parameters;

    public override string Message => _message;

    public string? LogMessage => _logMessage;

    public RestException(IStringLocalizer localizer, string messageId, params object?[] parameters)
    {

        _parameters = parameters;
        var local = localizer[messageId];
        // A missing resource makes the bare id the message, unformatted; otherwise a text such as
        // "Item {0} missing" with parameter 5 becomes "Item 5 missing".
        _message = local.ResourceNotFound ? messageId : AddParamater(local.Value, parameters);

        local = localizer[$"{Constants.LogMessageId}{messageId}"];
        // The log text is looked up under the prefixed id; when absent, the prefixed id plus a
        // suffix is used instead, and log text is never formatted.
        _logMessage = local.ResourceNotFound ? Constants.LogMessageId + messageId + Constants.LogMessageSuffix : local.Value;
    }

    public RestException(string message, string logMessage, params object?[] parameters)
    {
        _logMessage = logMessage;
        _parameters = parameters;
        _message = AddParamater(message, parameters);
    }

    protected RestException(SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
    }

    private string? AddParamater(string? message, params object?[] parameters)
    {
        // With null or empty parameters the text is returned as is, so its braces are never
        // parsed.
        return parameters is { Length: > 0 } ? FormatMessage(message, parameters) : message;
    }

    private string? FormatMessage(string? message, params object?[] parameters)
    {
        // Blank text yields null; placeholders with no matching parameter make String.Format throw
        // a FormatException.
        return String.IsNullOrWhiteSpace(message) ? null : String.Format(message, parameters);
    }
}
