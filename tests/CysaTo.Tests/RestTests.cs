/*
 * Checks the REST response types and RestException. The response classes are checked for their
 * IsSuccess, IsQuestion, Message and Data values. RestException is built either from an
 * IStringLocalizer with resource ids or from plain strings. The tests pin how it formats Message,
 * how it keeps LogMessage and how it falls back when an id is not found.
 */
using System.Collections.Generic;
using System.Linq;
using CysaTo.AspNetCore.Rest.Exceptions;
using CysaTo.AspNetCore.Rest.Response;
using Microsoft.Extensions.Localization;
using Xunit;

namespace CysaTo.Tests;

public class RestTests
{
    /// <summary>
    /// A minimal localizer over a dictionary. A found id yields its text, while a missing id yields
    /// the id itself flagged resourceNotFound. Arguments are ignored, so any formatting seen in the
    /// tests is done by RestException.
    /// </summary>
    private sealed class DictionaryLocalizer(Dictionary<string, string> texts) : IStringLocalizer
    {
        public LocalizedString this[string name] =>
            texts.TryGetValue(name, out var value) ? new(name, value) : new(name, name, resourceNotFound: true);

        public LocalizedString this[string name, params object[] arguments] => this[name];

        public IEnumerable<LocalizedString> GetAllStrings(bool includeParentCultures) =>
            texts.Select(pair => new LocalizedString(pair.Key, pair.Value));
    }

    [Fact]
    public void Responses_CarryFlagsMessageAndData()
    {
        IResponse success = new SuccessResponse();
        Assert.True(success.IsSuccess);
        Assert.False(success.IsQuestion);
        Assert.Null(success.Message);

        var error = new ErrorResponse("Sure?", true);
        Assert.False(error.IsSuccess);
        Assert.True(error.IsQuestion);
        Assert.Equal("Sure?", error.Message);

        // Assigning SuccessDataResponse<string> to IDataResponse<object> compiles only because the
        // interface is covariant and string is a reference type.
        IDataResponse<object> data = new SuccessDataResponse<string>("payload", "done");
        Assert.True(data.IsSuccess);
        Assert.Equal("payload", data.Data);
        Assert.Equal("done", data.Message);

        var failed = new ErrorDataResponse<int>(7);
        Assert.False(failed.IsSuccess);
        Assert.False(failed.IsQuestion);
        Assert.Null(failed.Message);
        Assert.Equal(7, failed.Data);
    }

    [Fact]
    public void RestException_FromLocalizer_FormatsFoundTextsAndFallsBackToIds()
    {
        var localizer = new DictionaryLocalizer(new()
        {
            ["NotFound"] = "Item {0} not found",
            ["Log_NotFound"] = "Lookup of {0} failed",
        });

        var found = new RestException(localizer, "NotFound", 42);
        Assert.Equal("Item 42 not found", found.Message);
        // The log text is looked up under the "Log_" prefix and stays unformatted, so {0} is kept.
        Assert.Equal("Lookup of {0} failed", found.LogMessage);
        Assert.Equal(new object?[] { 42 }, found.Parameters);

        var missing = new RestException(localizer, "Unknown", 1);
        Assert.Equal("Unknown", missing.Message);
        // With neither id found, Message falls back to the id and LogMessage to the asserted
        // marker text.
        Assert.Equal("Log_Unknown_NotFound", missing.LogMessage);
    }

    [Fact]
    public void RestException_FromStrings_FormatsOnlyWithParameters()
    {
        var formatted = new RestException("Value {0} of {1}", "log", 1, 2);
        Assert.Equal("Value 1 of 2", formatted.Message);
        Assert.Equal("log", formatted.LogMessage);

        // Without parameters no formatting runs, so the braces stay literal. A blank message
        // becomes null even when parameters are given.
        Assert.Equal("Braces {0} stay", new RestException("Braces {0} stay", "log").Message);
        Assert.Null(new RestException(" ", "log", 1).Message);
    }
}
