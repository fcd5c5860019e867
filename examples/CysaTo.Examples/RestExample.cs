/*
 * Prints a success response that carries data, then an error response whose message comes from a
 * RestException built with a small dictionary-backed IStringLocalizer.
 */
using CysaTo.AspNetCore.Rest.Exceptions;
using CysaTo.AspNetCore.Rest.Response;
using Microsoft.Extensions.Localization;

namespace CysaTo.Examples;

public static class RestExample
{
    private sealed class Localizer(Dictionary<string, string> texts) : IStringLocalizer
    {
        /// <summary>
        /// A missing key yields the key itself as the value, flagged with resourceNotFound.
        /// </summary>
        public LocalizedString this[string name] =>
            texts.TryGetValue(name, out var value) ? new(name, value) : new(name, name, resourceNotFound: true);

        /// <summary>
        /// The arguments are ignored, so this overload returns the unformatted template, for
        /// example "Order {0} does not exist" for "OrderMissing".
        /// </summary>
        public LocalizedString this[string name, params object[] arguments] => this[name];

        public IEnumerable<LocalizedString> GetAllStrings(bool includeParentCultures) =>
            texts.Select(pair => new LocalizedString(pair.Key, pair.Value));
    }

    public static void Run()
    {
        Console.WriteLine("== 002 REST responses ==");
        IDataResponse<string> reply = new SuccessDataResponse<string>("order-17", "Order saved");
        Console.WriteLine($"success={reply.IsSuccess} message={reply.Message} data={reply.Data}");

        var localizer = new Localizer(new() { ["OrderMissing"] = "Order {0} does not exist" });
        var exception = new RestException(localizer, "OrderMissing", 17);
        var error = new ErrorResponse(exception.Message);
        Console.WriteLine($"success={error.IsSuccess} message={error.Message} log={exception.LogMessage}");
    }
}
