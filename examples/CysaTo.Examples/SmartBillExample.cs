/*
 * Creates one invoice through the SmartBill Cloud client at the given URL, then uses the number
 * returned by that call to fetch the invoice's PDF and its payment status. The three calls must
 * run in this order, because the later two need the series and number of the invoice created
 * first.
 */
using CysaTo.SmartBill;
using CysaTo.SmartBill.Models;

namespace CysaTo.Examples;

public static class SmartBillExample
{
    // The account the SmartBill stand-in starts with unless told otherwise.
    private const string User = "demo@example.com";
    /// <summary>
    /// Together with User, these credentials must match the account that the server at the given
    /// URL accepts, or every call fails authentication.
    /// </summary>
    private const string Token = "demo-token";

    public static async Task Run(string url)
    {
        Console.WriteLine($"== 007 SmartBill Cloud client against {url} ==");
        var client = new SmartBillCloudApiClient(url, User, Token);
        // DateTime.Today is the local date, so both the issue date and the due date 30 days later
        // depend on the machine's time zone.
        var invoice = new Invoice
        {
            CompanyVatCode = "RO12345678",
            SeriesName = "FCT",
            Currency = "RON",
            IssueDate = DateTime.Today,
            DueDate = DateTime.Today.AddDays(30),
            Client = new Client { Name = "Ștefan Popescu", VatCode = "RO87654321" },
            Products = [new Product { Name = "Consultanță", Quantity = 3, Price = 100m, TaxName = "Normala", TaxPercentage = 19, Currency = "RON" }],
            Payment = new InvoicePayment { Value = 100m, Type = CysaTo.SmartBill.Enums.PaymentType.Card },
        };

        // The returned number is nullable; the calls below assume it is set and pass it on with
        // the null-forgiving operator.
        var number = await client.CreateInvoiceAsync(invoice);
        Console.WriteLine($"invoice {invoice.SeriesName} {number} created");

        var pdf = await client.GetInvoicePdfAsync(invoice.CompanyVatCode, invoice.SeriesName, number!);
        Console.WriteLine($"pdf: {pdf.Length} bytes");

        var status = await client.GetPaymentStatusAsync(invoice.CompanyVatCode, invoice.SeriesName, number!);
        Console.WriteLine($"payment status: total {status!.InvoiceTotalAmount}, paid {status.PaidAmount}, unpaid {status.UnpaidAmount}");
    }
}
