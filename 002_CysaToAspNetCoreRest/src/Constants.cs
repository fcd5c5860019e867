namespace CysaTo.AspNetCore.Rest;

public static class Constants
{
    /// <summary>
    /// Prefix of the resource key that holds the log text of a message id.
    /// </summary>
    public const string LogMessageId = "Log_";

    /// <summary>
    /// Appended to the log resource key when the localizer holds no log text for it.
    /// </summary>
    public const string LogMessageSuffix = "_NotFound";
}
