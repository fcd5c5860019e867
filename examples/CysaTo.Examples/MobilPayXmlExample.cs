/*
 * Builds a card payment order in memory, serializes it to XML with XmlSerializer and prints it. It
 * then parses a fixed confirmation document with the same serializer and prints what the resulting
 * Card's Confirm property holds. The single serializer built for Card is used for both directions,
 * so the order and the confirmation have to share the Card shape and its root element.
 */
using System.Xml.Serialization;
using CysaTo.MobilPay.Models.Xml;
using CysaTo.MobilPay.Models.Xml.Request;
using CysaTo.MobilPay.Soap.Models;

namespace CysaTo.Examples;

public static class MobilPayXmlExample
{
    public static void Run()
    {
        Console.WriteLine("== 005 MobilPay order XML ==");
        var items = new InvoiceItemCollection();
        // The invoice Amount of 25 below is set by hand to equal 2 × 12.5; nothing in this method
        // computes it from the items.
        items.Add(new InvoiceItem { Code = "BK-1", Name = "Book", Quantity = 2, Price = 12.5m });
        var order = new Card
        {
            Type = "card",
            OrderId = "ORD-2026-001",
            Signature = "XXXX-XXXX-XXXX-XXXX-XXXX",
            Url = new Url { ConfirmUrl = "https://shop.example/confirm", ReturnUrl = "https://shop.example/return" },
            Invoice = new Invoice
            {
                Currency = "RON", Amount = 25m, Details = "Two books", Items = items,
                ContactInfo = new ContactInfo { Billing = new PaymentAddress { FirstName = "Ana", LastName = "Pop", Email = "ana@example.com" } },
            },
        };

        var serializer = new XmlSerializer(typeof(Card));
        // A StringWriter reports UTF-16 as its encoding, so the printed XML declaration names
        // utf-16 rather than utf-8.
        var writer = new StringWriter();
        serializer.Serialize(writer, order);
        // Passing the writer prints its ToString(), which is all the XML written so far.
        Console.WriteLine(writer);

        // In a raw string literal the indentation up to the closing quotes is removed, so the XML
        // starts at column zero.
        const string confirmation = """
            <order type="card" id="ORD-2026-001">
              <mobilpay timestamp="20261213101500" crc="7f3a">
                <action>confirmed</action>
                <customer><first_name>Ana</first_name><last_name>Pop</last_name></customer>
                <original_amount>25.00</original_amount>
                <processed_amount>25.00</processed_amount>
                <error code="0">Approved</error>
              </mobilpay>
            </order>
            """;
        // Deserialize returns object, so the result is cast to Card before Confirm is read.
        var confirm = ((Card)serializer.Deserialize(new StringReader(confirmation))!).Confirm;
        // Customer and Error are read with ?., so a confirmation that lacks those elements prints
        // blanks for them instead of throwing.
        Console.WriteLine($"confirmation: {confirm.Action}, {confirm.ProcessedAmount} paid by {confirm.Customer?.FirstName} {confirm.Customer?.LastName}, code {confirm.Error?.Code} ({confirm.Error?.Message})");
    }
}
