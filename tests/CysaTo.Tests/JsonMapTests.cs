/*
 * Tests for the fluent JSON mapper. MapAsync wraps a JObject, and each Required or Optional call
 * takes the JSON key from the lambda's parameter name and writes the converted value into the
 * member the lambda returns. Calls chain on the same mapper and the chain is awaited. Required
 * fails on a missing key, while Optional skips it and leaves the target unchanged. Each test
 * starts from a fresh copy of the sample document that Json() builds.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CysaTo.JsonMap;
using CysaTo.JsonMap.Exceptions;
using CysaTo.JsonMap.Mappings.Coercions;
using CysaTo.JsonMap.Mappings.Conversions;
using CysaTo.JsonMap.Mappings.Merges;
using CysaTo.JsonMap.Validations;
using Newtonsoft.Json.Linq;
using Xunit;

namespace CysaTo.Tests;

public class JsonMapTests
{
    /// <summary>
    /// The public fields are the mapping targets; each lambda returns one of them to say where its
    /// value goes.
    /// </summary>
    private sealed class Person
    {
        public string? Name;
        public int Age;
        public decimal Balance;
        public Guid Key;
        public JObject? Address;
        public string? Kind;
        public IList<string>? Tags;
        public IList<Line>? Lines;
    }

    private sealed class Line
    {
        public int Qty;
        public string? Sku;
    }

    private static readonly Guid Key = Guid.Parse("0f8fad5b-d9cb-469f-a165-70867728950e");

    /// <summary>
    /// The $$ raw string keeps single braces as JSON and uses {{Key}} for interpolation; age is a
    /// JSON string that must still map to an int.
    /// </summary>
    private static JObject Json() => JObject.Parse($$"""
        {
          "id": 12, "name": "Ana", "age": "31", "balance": 12.5, "key": "{{Key}}",
          "address": { "city": "Cluj" }, "kind": "vip", "tags": ["a", "b"],
          "lines": [ { "qty": 2, "sku": "X" }, { "qty": 5, "sku": "Y" } ]
        }
        """);

    [Fact]
    public async Task RequiredScalars_MapIntoTargets()
    {
        var person = new Person();

        await Json().MapAsync()
            .Required((string name) => person.Name)
            .Required((int age) => person.Age)
            .Required((decimal balance) => person.Balance)
            .Required((string key) => person.Key)
            .Required((JObject address) => person.Address);

        Assert.Equal("Ana", person.Name);
        Assert.Equal(31, person.Age);
        Assert.Equal(12.5m, person.Balance);
        Assert.Equal(Key, person.Key);
        Assert.Equal("Cluj", (string?)person.Address!["city"]);
        // Id() reads the "id" property.
        Assert.Equal(12, Json().Id());

        // Without a conversion, a missing required key throws at once, before any await, and the
        // message names the key.
        var missing = Assert.Throws<System.MissingFieldException>(() => { Json().MapAsync().Required((string nickname) => person.Name); });
        Assert.Contains("nickname", missing.Message);
    }

    [Fact]
    public async Task RequiredAsyncConversions_MapScalarsAndArraysAndFaultOnMissingKey()
    {
        var person = new Person();

        await Json().MapAsync()
            .Required((string name) => person.Name, n => Task.FromResult(n.ToUpper()))
            .Required((string[] tags) => person.Tags, t => Task.FromResult(t.ToUpper()));

        Assert.Equal("ANA", person.Name);
        Assert.Equal(new[] { "A", "B" }, person.Tags);

        // With a conversion, a missing key surfaces when the chain is awaited, and the message is
        // exactly the key name.
        var scalar = await Assert.ThrowsAsync<System.MissingFieldException>(async () =>
            await Json().MapAsync().Required((string nickname) => person.Name, Task.FromResult));
        Assert.Equal("nickname", scalar.Message);
        var array = await Assert.ThrowsAsync<System.MissingFieldException>(async () =>
            await Json().MapAsync().Required((string[] labels) => person.Tags, Task.FromResult));
        Assert.Equal("labels", array.Message);
    }

    [Fact]
    public async Task OptionalArrayMerges_FillListsAndSkipMissingKeys()
    {
        var person = new Person();
        var untouched = new List<Line>();
        var kept = new Person { Lines = untouched };

        await Json().MapAsync()
            .Optional((string[] tags) => person.Lines, (tag, line) =>
            {
                line.Sku = tag;
                return Task.CompletedTask;
            });
        Assert.Equal(new[] { "a", "b" }, new[] { person.Lines![0].Sku, person.Lines[1].Sku });

        await Json().MapAsync()
            .Optional((JObject[] lines) => person.Lines, async (line, target) =>
                await line.Required((int qty) => target.Qty).Required((string sku) => target.Sku));
        Assert.Equal(new[] { 2, 5 }, new[] { person.Lines[0].Qty, person.Lines[1].Qty });
        Assert.Equal("Y", person.Lines[1].Sku);

        // rows is missing, so the merge never runs and the existing list instance is kept.
        await Json().MapAsync().Optional((JObject[] rows) => kept.Lines, async (row, target) =>
            await row.Required((int qty) => target.Qty));
        Assert.Same(untouched, kept.Lines);
    }

    [Fact]
    public void Asserts_MatchMismatchAndMissing()
    {
        var json = Json().MapAsync();

        // Asserts return the same mapper so they can chain; a false predicate throws
        // ValueMismatchException, and a missing key is skipped by OptionalAssert but throws in
        // RequiredAssert.
        Assert.Same(json, json.OptionalAssert((string kind) => kind == "vip").RequiredAssert((int id) => id == 12));
        Assert.Same(json, json.OptionalAssert((string tier) => tier == "gold"));
        Assert.Throws<ValueMismatchException>(() => { json.OptionalAssert((string kind) => kind == "basic"); });
        Assert.Throws<ValueMismatchException>(() => { json.RequiredAssert((string kind) => kind == "basic"); });
        // This is the library's own MissingFieldException, not the System one that Required
        // throws.
        var missing = Assert.Throws<CysaTo.JsonMap.Exceptions.MissingFieldException>(() =>
        {
            json.RequiredAssert((JObject profile) => profile.HasValues);
        });
        Assert.Contains("profile", missing.Message);
    }
}
