/*
 * Checks that the MobilPay XML models serialize to the expected element and attribute names and
 * read back to equal values, using XmlSerializer through the Write and Read helpers. Card and SMS
 * orders are built in code, written, walked as XElement trees and parsed again. A confirmation
 * document is read from literal XML, and the merchant replies are checked for their crc root. The
 * file ends with two checks: the Cvv2 rule on InstrumentCard and the JSON key used for
 * RequestResponse.
 */
using System;
using System.IO;
using System.Text.Json;
using System.Xml.Linq;
using System.Xml.Serialization;
using CysaTo.MobilPay.Models.Rest;
using CysaTo.MobilPay.Models.Xml;
using CysaTo.MobilPay.Models.Xml.Request;
using CysaTo.MobilPay.Models.Xml.Response;
using CysaTo.MobilPay.Soap.Models;
using Xunit;

namespace CysaTo.Tests;

public class MobilPayXmlTests
{
    /// <summary>
    /// Serializes with a new XmlSerializer for the static type T, so each model is written by its
    /// own declared mapping. The result is the whole document text, including the XML declaration.
    /// </summary>
    private static string Write<T>(T value)
    {
        var writer = new StringWriter();
        new XmlSerializer(typeof(T)).Serialize(writer, value);
        return writer.ToString();
    }

    /// <summary>
    /// Inverse of Write. The null-forgiving cast means a document that yields null would only fail
    /// later, inside the asserts.
    /// </summary>
    private static T Read<T>(string xml) => (T)new XmlSerializer(typeof(T)).Deserialize(new StringReader(xml))!;

    [Fact]
    public void CardOrder_WritesAndReadsBack()
    {
        // Each collection gets exactly one entry, so the written side can be checked with
        // Element(...) and the read-back side with index [0].
        var items = new InvoiceItemCollection();
        items.Add(new InvoiceItem { Code = "P1", Name = "Book", Quantity = 2, Price = 12.5m });
        var rates = new ExchangeRateCollection();
        rates.Add(new ExchangeRate { Currency = "EUR", Rate = 4.97m });
        var parameters = new ParamsCollection();
        parameters.Add(new Params { Name = "cart", Value = "77" });
        var split = new Split();
        split.Add(new SplitDestination { Id = "M2", Amount = 10m });
        var order = new Card
        {
            Type = "card", OrderId = "ORD-1", Signature = "SIGN",
            Url = new Url { ConfirmUrl = "https://shop.test/confirm", ReturnUrl = "https://shop.test/return" },
            Invoice = new Invoice
            {
                Currency = "RON", Amount = 25m, Details = "Two books", Items = items, ExchangeRates = rates,
                ContactInfo = new ContactInfo { Billing = new PaymentAddress { FirstName = "Ana", City = "Cluj" } },
            },
            Params = parameters, Split = split,
            Recurrence = new Recurrence { IntervalDay = 30, PaymentsNumber = 12 },
            InstrumentCard = new InstrumentCard { Number = "4111111111111111", YearExpiring = "2030", MonthExpiring = "04", Cvv2 = "123" },
        };

        // Parsed into an XElement so the asserts can walk elements and attributes by local name.
        var xml = XElement.Parse(Write(order));
        Assert.Equal("order", xml.Name.LocalName);
        Assert.Equal("ORD-1", (string?)xml.Attribute("id"));
        var invoice = xml.Element("invoice")!;
        Assert.Equal("RON", (string?)invoice.Attribute("currency"));
        // Amount 25m has no fractional digits, so it is written as "25", not "25.00".
        Assert.Equal("25", (string?)invoice.Attribute("amount"));
        Assert.Equal("Book", (string?)invoice.Element("items")!.Element("item")!.Element("name"));
        Assert.Equal("EUR", (string?)invoice.Element("exchange_rates")!.Element("rate")!.Attribute("currency"));
        Assert.Equal("Ana", (string?)invoice.Element("contact_info")!.Element("billing")!.Element("first_name"));
        Assert.Equal("M2", (string?)xml.Element("split")!.Element("destination")!.Attribute("id"));
        Assert.Equal("30", (string?)xml.Element("recurrence")!.Attribute("interval_day"));
        Assert.Equal("cart", (string?)xml.Element("params")!.Element("param")!.Element("name"));

        // Reads from the XElement's own text rather than the raw output. Decimals such as 12.5 and
        // 4.97 must come back exact.
        var back = Read<Card>(xml.ToString());
        Assert.Equal("https://shop.test/return", back.Url.ReturnUrl);
        Assert.Equal(12.5m, back.Invoice.Items[0].Price);
        Assert.Equal(2m, back.Invoice.Items[0].Quantity);
        Assert.Equal(4.97m, back.Invoice.ExchangeRates[0].Rate);
        Assert.Equal("Cluj", back.Invoice.ContactInfo.Billing.City);
        Assert.Equal(10m, back.Split[0].Amount);
        Assert.Equal("77", back.Params[0].Value);
        Assert.Equal(12, back.Recurrence.PaymentsNumber);
        Assert.Equal("123", back.InstrumentCard.Cvv2);
    }

    [Fact]
    public void SmsOrder_WritesMsisdnAndInvoice()
    {
        // The SMS order puts its phone number in an element named Msisdn, capitalised unlike the
        // snake_case names of the card order.
        var xml = XElement.Parse(Write(new Sms { Type = "sms", OrderId = "S-1", Msisdn = "0712345678", Invoice = new Invoice { Currency = "EUR", Amount = 3m } }));

        Assert.Equal("0712345678", (string?)xml.Element("Msisdn"));
        Assert.Equal("EUR", Read<Sms>(xml.ToString()).Invoice.Currency);
    }

    [Fact]
    public void Confirmation_IsRead()
    {
        // In a raw string literal the indentation shared with the closing quotes is removed, so
        // the document starts at <order>.
        const string xml = """
            <order type="card" id="ORD-1" timestamp="20261213101010">
              <mobilpay timestamp="20261213101500" crc="abc">
                <action>confirmed</action>
                <customer><first_name>Ana</first_name><email>ana@mail.test</email></customer>
                <purchase>991</purchase>
                <original_amount>25.00</original_amount>
                <processed_amount>24.50</processed_amount>
                <pan_masked>411111****1111</pan_masked>
                <rrn>412345678901</rrn>
                <error code="0">Approved</error>
              </mobilpay>
            </order>
            """;

        // The confirmation is read through the Card model, and its mobilpay child lands in
        // Confirm.
        var confirm = Read<Card>(xml).Confirm;

        Assert.Equal(("confirmed", "abc", 991), (confirm.Action, confirm.Crc, confirm.Purchase));
        Assert.Equal("ana@mail.test", confirm.Customer!.Email);
        // Decimal equality ignores scale, so 25.00m matches the parsed value whatever trailing
        // zeros it keeps.
        Assert.Equal((25.00m, 24.50m), (confirm.OriginalAmount, confirm.ProcessedAmount));
        Assert.Equal("412345678901", confirm.Rrn);
        Assert.Equal(("0", "Approved"), (confirm.Error!.Code, confirm.Error.Message));
    }

    [Fact]
    public void MerchantResponses_AreWrittenAsCrc()
    {
        // Both reply types use crc as the root with the message as element text. The error reply
        // also carries error_type and error_code attributes.
        var success = XElement.Parse(Write(new MerchantResponseSuccess { Message = "ok" }));
        Assert.Equal(("crc", "ok"), (success.Name.LocalName, success.Value));

        var error = XElement.Parse(Write(new MerchantResponseError { Message = "bad", ErrorType = 1, ErrorCode = 100 }));
        Assert.Equal(("crc", "1", "100", "bad"), (error.Name.LocalName, (string?)error.Attribute("error_type"), (string?)error.Attribute("error_code"), error.Value));
    }

    [Fact]
    public void Cvv2_MayBeEmptyOnlyForCardsStartingWithSix()
    {
        // Object initializers run in written order, so Number is already set when Cvv2 is
        // assigned.
        Assert.Equal(string.Empty, new InstrumentCard { Number = "6011000000000000", Cvv2 = "" }.Cvv2);
        // Assert.Throws requires the exact type, so an exception derived from Exception would make
        // this test fail.
        Assert.Throws<Exception>(() => new InstrumentCard { Number = "4111111111111111", Cvv2 = "" });
    }

    [Fact]
    public void RequestResponse_UsesEnvKeyInJson()
    {
        // Data keeps its C# name because default options apply no naming policy. Env_Key is
        // written as env_key and read back from it.
        var json = JsonSerializer.Serialize(new RequestResponse { Data = "DATA", Env_Key = "KEY" });
        Assert.Equal("""{"Data":"DATA","env_key":"KEY"}""", json);
        Assert.Equal("KEY", JsonSerializer.Deserialize<RequestResponse>("""{"Data":"D","env_key":"KEY"}""")!.Env_Key);
    }
}
