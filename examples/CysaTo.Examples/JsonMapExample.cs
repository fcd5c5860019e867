/*
 * Console demo that maps a parsed JSON order onto an Order object through one chained, awaited
 * MapAsync call, then prints the order and its lines. Each lambda's parameter name matches a JSON
 * property name, and its parameter type matches the shape of that value.
 */
using CysaTo.JsonMap;
using CysaTo.JsonMap.Mappings.Coercions;
using CysaTo.JsonMap.Mappings.Conversions;
using CysaTo.JsonMap.Mappings.Merges;
using CysaTo.JsonMap.Validations;
using Newtonsoft.Json.Linq;

namespace CysaTo.Examples;

public static class JsonMapExample
{
    private sealed class Order
    {
        public string? Customer { get; set; }
        public IList<string>? Tags { get; set; }
        public IList<OrderLine>? Lines { get; set; }
    }

    private sealed class OrderLine
    {
        public string? Sku { get; set; }
        public int Qty { get; set; }
    }

    public static async Task Run()
    {
        Console.WriteLine("== 004 JSON mapping ==");
        // The second line's qty is the string "5" while the first is the number 2, so the int
        // target receives both a number and a string.
        var json = JObject.Parse("""
            { "id": 7, "kind": "vip", "customer": "Ana Pop", "tags": ["new", "web"],
              "lines": [ { "sku": "A-1", "qty": 2 }, { "sku": "B-2", "qty": "5" } ] }
            """);
        var order = new Order();

        await json.MapAsync()
            .Required((string customer) => order.Customer)
            .Required((string[] tags) => order.Tags, tag => Task.FromResult(tag.ToUpper()))
            .Optional((JObject[] lines) => order.Lines, async (line, target) =>
                await line.Required((string sku) => target.Sku).Required((int qty) => target.Qty))
            .RequiredAssert((string kind) => kind == "vip");

        Console.WriteLine($"order {json.Id()}: {order.Customer} [{string.Join(", ", order.Tags!)}]");
        foreach (var line in order.Lines!)
        {
            Console.WriteLine($"  {line.Sku} x {line.Qty}");
        }
    }
}
