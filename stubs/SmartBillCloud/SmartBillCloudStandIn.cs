// Stand-in for the SmartBill Cloud REST API, which cannot be had here. It serves only the routes
// that CysaTo.SmartBill's client calls and does their work in memory: Basic authentication against
// the user and token it was started with, documents numbered per series, payments recorded
// against invoices, and emails sent only for documents it keeps.
using System.Collections.Concurrent;
using System.Globalization;
using System.Net.Http.Headers;
using System.Text;
using CysaTo.Common.Extensions;
using CysaTo.SmartBill.Dto;
using Microsoft.AspNetCore.Mvc;

namespace SmartBillCloud;

public static class SmartBillCloudStandIn
{
    /// <summary>
    /// Builds the stand-in; the account comes from User and Token in the configuration
    /// (command line: --User=... --Token=...).
    /// </summary>
    public static WebApplication Create(string[] args)
    {
        var builder = WebApplication.CreateBuilder(args);
        builder.Logging.ClearProviders();
        var store = new SmartBillStore();
        builder.Services.AddSingleton(store);
        var app = builder.Build();
        var user = app.Configuration["User"] ?? "demo@example.com";
        var token = app.Configuration["Token"] ?? "demo-token";

        app.Use(async (context, next) =>
        {
            if (!Authorized(context.Request, user, token))
            {
                context.Response.StatusCode = StatusCodes.Status401Unauthorized;
                await context.Response.WriteAsJsonAsync(new { errorText = "Authentication failed" });
                return;
            }

            try
            {
                await next();
            }
            catch (StandInError error)
            {
                context.Response.StatusCode = StatusCodes.Status400BadRequest;
                await context.Response.WriteAsJsonAsync(new { errorText = error.Message });
            }
        });

        foreach (var kind in new[] { "invoice", "estimate" })
        {
            app.MapGet($"/{kind}/pdf", (string cif, string seriesname, string number) =>
                Results.Bytes(store.Pdf(store.Find(kind, cif, seriesname, number)), "application/pdf"));
            app.MapDelete($"/{kind}", (string cif, string seriesname, string number) =>
                Message(store.Delete(kind, cif, seriesname, number)));
            // The client sends the PUT parameters as a form body.
            app.MapPut($"/{kind}/cancel", ([FromForm] string cif, [FromForm] string seriesname, [FromForm] string number) =>
                Message(store.SetCanceled(kind, cif, seriesname, number, true))).DisableAntiforgery();
            app.MapPut($"/{kind}/restore", ([FromForm] string cif, [FromForm] string seriesname, [FromForm] string number) =>
                Message(store.SetCanceled(kind, cif, seriesname, number, false))).DisableAntiforgery();
        }

        app.MapPost("/invoice", (InvoiceDto invoice) => Numbered(store.AddInvoice(invoice)));
        app.MapPost("/estimate", (EstimateDto estimate) => Numbered(store.AddEstimate(estimate)));
        app.MapPost("/payment", (PaymentDto payment) => store.AddPayment(payment));
        app.MapGet("/payment/receipt_text", (string cif, string receiptId) => Message(Base64(store.Receipt(cif, receiptId).Text)));
        app.MapDelete("/payment/delete_by_receipt", (string cif, string seriesname, string number) =>
            Message(store.DeleteReceipt(cif, seriesname, number)));
        app.MapDelete("/payment", async (HttpRequest request) =>
            Message(store.DeletePayment((await request.ReadFromJsonAsync<PaymentToDeleteDto>())!)));
        app.MapGet("/payment/status", (string cif, string seriesname, string number) =>
            store.Status(store.Find("invoice", cif, seriesname, number)));
        app.MapGet("/series", (string cif, string? type) => new { list = store.Series(cif, type) });
        app.MapGet("/tax", (string cif) => new { taxes = store.Taxes(cif) });
        app.MapPost("/documents/sendemail", (EmailDocumentDto email) => store.SendEmail(email));
        return app;
    }

    private static bool Authorized(HttpRequest request, string user, string token)
    {
        if (!AuthenticationHeaderValue.TryParse(request.Headers.Authorization, out var header) || header.Scheme != "Basic")
        {
            return false;
        }

        try
        {
            return Encoding.UTF8.GetString(Convert.FromBase64String(header.Parameter ?? "")) == $"{user}:{token}";
        }
        catch (FormatException)
        {
            return false;
        }
    }

    private static object Message(string message) => new { message };

    private static object Numbered(SmartBillStore.Document document) =>
        new { series = document.Series, number = document.Number };

    internal static string Base64(string text) => Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
}

public sealed class StandInError(string message) : Exception(message);

/// <summary>
/// Everything the stand-in keeps, in memory.
/// </summary>
public sealed class SmartBillStore
{
    public sealed record Document(string Kind, string Cif, string Series, string Number, string Client, decimal Total,
        IReadOnlyList<ProductDto> Products)
    {
        public bool Canceled { get; set; }
    }

    public sealed record Payment(string Id, string Cif, string Type, string Series, string? Number, decimal Value, string Text,
        IReadOnlyList<DocumentBusinessKeyDto> Invoices, string Date);

    public sealed record SentEmail(string To, string Subject, string BodyText, string Series, string Number);

    private readonly object _sync = new();
    private readonly Dictionary<(string Cif, string Series), (string Type, long Next)> _series = new();
    private readonly List<Document> _documents = new();
    private readonly List<Payment> _payments = new();

    public ConcurrentQueue<SentEmail> Emails { get; } = new();

    public Document AddInvoice(InvoiceDto invoice)
    {
        var document = AddDocument("invoice", "f", invoice.CompanyVatCode, invoice.SeriesName, invoice.Client?.Name, invoice.Products);
        if (invoice.Payment is { } payment)
        {
            Record(new Payment(Guid.NewGuid().ToString("N"), invoice.CompanyVatCode, payment.Type, payment.PaymentSeries, null,
                payment.Value, "", [new() { SeriesName = document.Series, Number = document.Number }], invoice.IssueDate));
        }

        return document;
    }

    public Document AddEstimate(EstimateDto estimate) =>
        AddDocument("estimate", "p", estimate.CompanyVatCode, estimate.SeriesName, estimate.Client?.Name, estimate.Products);

    private Document AddDocument(string kind, string seriesType, string cif, string series, string? client, List<ProductDto>? products)
    {
        if (string.IsNullOrWhiteSpace(cif) || string.IsNullOrWhiteSpace(series) || products is not { Count: > 0 })
        {
            throw new StandInError("A document needs companyVatCode, seriesName and at least one product");
        }

        // A discount line takes off its value (with its VAT unless prices include it) or a share of
        // the NumberOfItems lines before it.
        var lines = new List<decimal>();
        foreach (var p in products)
        {
            var vat = p.IsTaxIncluded ? 1 : 1 + p.TaxPercentage / 100;
            lines.Add(!p.IsDiscount ? Math.Round(p.Quantity * p.Price * vat, 2)
                : p.DiscountType == 2 ? -Math.Round(lines.TakeLast(p.NumberOfItems ?? 1).Sum() * (p.DiscountPercentage ?? 0) / 100, 2)
                : -Math.Round(Math.Abs(p.DiscountValue ?? 0) * vat, 2));
        }

        var total = lines.Sum();
        lock (_sync)
        {
            var document = new Document(kind, cif, series, NextNumber(cif, series, seriesType), client ?? "", total, products);
            _documents.Add(document);
            return document;
        }
    }

    private string NextNumber(string cif, string series, string type)
    {
        var (_, next) = _series.GetValueOrDefault((cif, series), (type, 1));
        _series[(cif, series)] = (type, next + 1);
        return next.ToString("D4");
    }

    public Document Find(string kind, string cif, string series, string number)
    {
        lock (_sync)
        {
            return _documents.FirstOrDefault(d => d.Kind == kind && d.Cif == cif && d.Series == series && d.Number == number)
                   ?? throw new StandInError($"Document {series} {number} does not exist");
        }
    }

    /// <summary>
    /// Gives a PDF header, some comment lines and an end marker, not a renderable document as
    /// SmartBill Cloud returns.
    /// </summary>
    public byte[] Pdf(Document document)
    {
        var text = new StringBuilder("%PDF-1.4\n");
        text.AppendLine($"% {document.Kind} {document.Series}{document.Number} for {document.Client}{(document.Canceled ? " (canceled)" : "")}");
        foreach (var product in document.Products)
        {
            text.AppendLine($"% {product.Name}: {product.Quantity} x {product.Price} {product.Currency}");
        }

        text.AppendLine($"% total {document.Total}\n%%EOF");
        return Encoding.UTF8.GetBytes(text.ToString());
    }

    public string Delete(string kind, string cif, string series, string number)
    {
        var document = Find(kind, cif, series, number);
        lock (_sync)
        {
            _documents.Remove(document);
        }

        return $"Document {series} {number} deleted";
    }

    public string SetCanceled(string kind, string cif, string series, string number, bool canceled)
    {
        var document = Find(kind, cif, series, number);
        if (document.Canceled == canceled)
        {
            throw new StandInError($"Document {series} {number} is {(canceled ? "canceled" : "not canceled")} already");
        }

        document.Canceled = canceled;
        return $"Document {series} {number} {(canceled ? "canceled" : "restored")}";
    }

    public object AddPayment(PaymentDto payment)
    {
        foreach (var invoice in payment.Invoices ?? [])
        {
            Find("invoice", payment.CompanyVatCode, invoice.SeriesName, invoice.Number);
        }

        var id = Guid.NewGuid().ToString("N");
        string? number = null;
        if (payment.Type != "Bon" && !string.IsNullOrEmpty(payment.SeriesName))
        {
            lock (_sync)
            {
                number = NextNumber(payment.CompanyVatCode, payment.SeriesName, "c");
            }
        }

        var text = string.Create(CultureInfo.InvariantCulture, $"{payment.Client?.Name}: {payment.Value:0.00} {payment.Currency} ({payment.Type})");
        Record(new Payment(id, payment.CompanyVatCode, payment.Type, payment.SeriesName, number, payment.Value, text,
            payment.Invoices ?? [], payment.IssueDate));
        return payment.Type == "Bon"
            ? new { id, message = SmartBillCloudStandIn.Base64(text) }
            : new { id, series = payment.SeriesName, number, message = "" } as object;
    }

    private void Record(Payment payment)
    {
        lock (_sync)
        {
            _payments.Add(payment);
        }
    }

    public Payment Receipt(string cif, string receiptId)
    {
        lock (_sync)
        {
            return _payments.FirstOrDefault(p => p.Cif == cif && p.Id == receiptId && p.Type == "Bon")
                   ?? throw new StandInError($"Receipt {receiptId} does not exist");
        }
    }

    public string DeleteReceipt(string cif, string series, string number)
    {
        lock (_sync)
        {
            var removed = _payments.RemoveAll(p => p.Cif == cif && p.Series == series && p.Number == number);
            return removed > 0 ? $"Receipt {series} {number} deleted" : throw new StandInError($"Receipt {series} {number} does not exist");
        }
    }

    /// <summary>
    /// The deletion names the payment type by its label ("Ordin de plată"), the creation by the
    /// same label with its diacritics stripped by the client, so the deletion's is stripped too.
    /// </summary>
    public string DeletePayment(PaymentToDeleteDto payment)
    {

        lock (_sync)
        {
            var found = _payments.FirstOrDefault(p => p.Cif == payment.CompanyVatCode && p.Value == payment.PaymentValue
                && p.Type == payment.PaymentType.RemoveDiacritics() && p.Date == payment.PaymentDate
                && p.Invoices.Any(i => i.SeriesName == payment.InvoiceSeries && i.Number == payment.InvoiceNumber))
                ?? throw new StandInError("No such payment");
            _payments.Remove(found);
            return "Payment deleted";
        }
    }

    public object Status(Document invoice)
    {
        lock (_sync)
        {
            var paid = _payments.Where(p => p.Invoices.Any(i => i.SeriesName == invoice.Series && i.Number == invoice.Number))
                .Sum(p => p.Value);
            return new { invoiceTotalAmount = invoice.Total, paidAmount = paid, unpaidAmount = Math.Max(0, invoice.Total - paid) };
        }
    }

    public object[] Series(string cif, string? type)
    {
        lock (_sync)
        {
            return _series.Where(s => s.Key.Cif == cif && (type == null || s.Value.Type == type))
                .Select(s => (object)new { name = s.Key.Series, nextNumber = s.Value.Next, type = s.Value.Type }).ToArray();
        }
    }

    /// <summary>
    /// The taxes named on the products of the kept documents.
    /// </summary>
    public object[] Taxes(string cif)
    {
        lock (_sync)
        {
            return _documents.Where(d => d.Cif == cif).SelectMany(d => d.Products).Where(p => p.TaxName != null)
                .Select(p => (p.TaxName, p.TaxPercentage)).Distinct()
                .Select(t => (object)new { name = t.TaxName, percentage = t.TaxPercentage }).ToArray();
        }
    }

    /// <summary>
    /// Only queues the decoded message in Emails; unlike SmartBill Cloud, nothing is sent.
    /// </summary>
    public object SendEmail(EmailDocumentDto email)
    {
        try
        {
            Find(email.Type, email.CompanyVatCode, email.SeriesName, email.Number);
        }
        catch (StandInError error)
        {
            return new { status = new { code = 1, message = error.Message } };
        }

        var subject = Encoding.UTF8.GetString(Convert.FromBase64String(email.Subject ?? ""));
        var body = Encoding.UTF8.GetString(Convert.FromBase64String(email.BodyText ?? ""));
        Emails.Enqueue(new SentEmail(email.To, subject, body, email.SeriesName, email.Number));
        return new { status = new { code = 0, message = $"Email sent to {email.To}" } };
    }
}
