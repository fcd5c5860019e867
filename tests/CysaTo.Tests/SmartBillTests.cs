using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using CysaTo.SmartBill;
using CysaTo.SmartBill.Dto;
using CysaTo.SmartBill.Enums;
using CysaTo.SmartBill.Exceptions;
using CysaTo.SmartBill.Extensions;
using CysaTo.SmartBill.Models;
using DocumentMapping;
using InvoiceMapping;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using PaymentMapping;
using SmartBillCloud;
using Xunit;

namespace CysaTo.Tests;

public sealed class SmartBillTests : IAsyncLifetime
{
    private const string Cif = "RO123";
    private WebApplication _server = null!;
    private SmartBillStore _store = null!;
    private SmartBillCloudApiClient _client = null!;
    private string _url = null!;

    public async Task InitializeAsync()
    {
        // Port 0 lets the OS pick a free port. The --User and --Token arguments set credentials
        // that the client created below must match.
        _server = SmartBillCloudStandIn.Create(["--urls", "http://127.0.0.1:0", "--User=shop@mail.test", "--Token=tok"]);
        await _server.StartAsync();
        _store = _server.Services.GetRequiredService<SmartBillStore>();
        // Read after StartAsync, when Urls holds the bound address with the real port.
        _url = _server.Urls.First();
        _client = new SmartBillCloudApiClient(_url, "shop@mail.test", "tok");
    }

    public async Task DisposeAsync() => await _server.DisposeAsync();

    /// <summary>
    /// These figures feed the totals asserted below. Two items at 50 plus 19% tax give 119, and 19
    /// with tax already included stays 19, so an invoice of these products totals 138.
    /// </summary>
    private static List<Product> Products() =>
    [
        new() { Name = "Carte românească", Quantity = 2, Price = 50m, TaxName = "Normala", TaxPercentage = 19, Currency = "RON" },
        new() { Name = "Transport", Quantity = 1, Price = 19m, IsTaxIncluded = true, TaxName = "Redusa", TaxPercentage = 9, Currency = "RON" },
    ];

    /// <summary>
    /// Fixed dates keep the mapper's date strings checkable. The client name has a diacritic so the
    /// PDF and the request body can show it removed.
    /// </summary>
    private static Invoice NewInvoice(InvoicePayment? payment = null) => new()
    {
        CompanyVatCode = Cif, SeriesName = "FCT", Currency = "RON", IssueDate = new DateTime(2026, 3, 5), DueDate = new DateTime(2026, 4, 5),
        Client = new Client { Name = "Ștefan Ionescu", VatCode = "RO999" }, Products = Products(), Payment = payment,
    };

    [Fact]
    public async Task Invoice_IsCreatedReadCanceledRestoredAndDeleted()
    {
        var invoice = NewInvoice();
        // Create returns the assigned number and also writes it back into the invoice object.
        Assert.Equal("0001", await _client.CreateInvoiceAsync(invoice));
        Assert.Equal("0001", invoice.Number);
        Assert.Equal("0002", await _client.CreateInvoiceAsync(NewInvoice(new InvoicePayment { Value = 50m, Type = PaymentType.Card })));

        var pdf = Encoding.UTF8.GetString(await _client.GetInvoicePdfAsync(Cif, "FCT", "0001"));
        Assert.StartsWith("%PDF", pdf);
        // The PDF text carries names without diacritics, so only the plain forms are searched.
        Assert.Contains("Stefan Ionescu", pdf);
        Assert.Contains("Carte romaneasca", pdf);

        var status = (await _client.GetPaymentStatusAsync(Cif, "FCT", "0002"))!;
        // The total is 138, and the card payment given at creation paid 50, leaving 88 unpaid.
        Assert.Equal((138m, 50m, 88m), (status.InvoiceTotalAmount, status.PaidAmount, status.UnpaidAmount));

        Assert.Contains("canceled", await _client.CancelInvoiceAsync(Cif, "FCT", "0001"));
        Assert.Contains("restored", await _client.RestoreInvoiceAsync(Cif, "FCT", "0001"));
        Assert.Contains("deleted", await _client.DeleteInvoiceAsync(Cif, "FCT", "0001"));
        // Once deleted, the document is gone: reading or canceling it fails with
        // ValidationException, and the message names the series and number.
        await Assert.ThrowsAsync<ValidationException>(() => _client.GetInvoicePdfAsync(Cif, "FCT", "0001"));
        Assert.Equal("Document FCT 0001 does not exist", (await Assert.ThrowsAsync<ValidationException>(() => _client.CancelInvoiceAsync(Cif, "FCT", "0001"))).Message);

        var discounted = NewInvoice();
        discounted.Products =
        [
            new() { Name = "Lampa", Quantity = 2, Price = 100m, TaxName = "Normala", TaxPercentage = 19, Currency = "RON" },
            new() { Name = "Reducere", IsDiscount = true, DiscountType = DiscountType.Procentual, DiscountPercentage = 10, NumberOfItems = 1, TaxPercentage = 19 },
        ];
        var number = await _client.CreateInvoiceAsync(discounted);
        // 2 × 100 = 200, the 10% discount removes 20, and 180 plus 19% tax gives 214.20.
        Assert.Equal(214.20m, (await _client.GetPaymentStatusAsync(Cif, "FCT", number!))!.InvoiceTotalAmount);
    }

    [Fact]
    public async Task Estimate_IsCreatedReadCanceledRestoredAndDeleted()
    {
        var estimate = new Estimate { CompanyVatCode = Cif, SeriesName = "PRF", Client = new Client { Name = "Ana" }, Products = Products() };
        Assert.Equal("0001", await _client.CreateEstimateAsync(estimate));
        Assert.Equal("0001", estimate.Number);
        Assert.Contains("estimate PRF0001 for Ana", Encoding.UTF8.GetString(await _client.GetEstimatePdfAsync(Cif, "PRF", "0001")));
        Assert.Contains("canceled", await _client.CancelEstimateAsync(Cif, "PRF", "0001"));
        Assert.Contains("restored", await _client.RestoreEstimateAsync(Cif, "PRF", "0001"));
        Assert.Contains("deleted", await _client.DeleteEstimateAsync(Cif, "PRF", "0001"));
        await Assert.ThrowsAsync<ValidationException>(() => _client.DeleteEstimateAsync(Cif, "PRF", "0001"));
    }

    [Fact]
    public async Task Payments_AreRecordedOnceAndDeleted()
    {
        await _client.CreateInvoiceAsync(NewInvoice());
        var invoices = new List<DocumentBusinessKey> { new() { SeriesName = "FCT", Number = "0001" } };
        var receipt = new Payment
        {
            CompanyVatCode = Cif, SeriesName = "CHT", Type = PaymentType.Chitanta, Value = 40m, Currency = "RON",
            IssueDate = new DateTime(2026, 3, 6), Client = new Client { Name = "Ana" }, Invoices = invoices,
        };
        // First receipt in series CHT, numbered 0001 and written back into the payment.
        Assert.Equal("0001", (await _client.CreatePaymentAsync(receipt))!.Number);
        Assert.Equal("0001", receipt.Number);
        var status = (await _client.GetPaymentStatusAsync(Cif, "FCT", "0001"))!;
        // 40 paid against the 138 total leaves 98 unpaid.
        Assert.Equal((40m, 98m), (status.PaidAmount, status.UnpaidAmount));

        // A Bon has no series. It is found again later by the returned Id, and its text states the
        // client, value and type.
        var bon = new Payment
        {
            CompanyVatCode = Cif, Type = PaymentType.Bon, Value = 10m, Currency = "RON", IssueDate = new DateTime(2026, 3, 6),
            Client = new Client { Name = "Ana" }, Invoices = invoices, Products = [],
        };
        var bonResponse = (await _client.CreatePaymentAsync(bon))!;
        Assert.Equal("Ana: 10.00 RON (Bon)", bonResponse.Message);
        Assert.Equal("Ana: 10.00 RON (Bon)", await _client.GetReceiptTextAsync(Cif, bonResponse.Id));

        var card = new Payment
        {
            CompanyVatCode = Cif, SeriesName = "CHT", Type = PaymentType.OrdinPlata, Value = 5m, Currency = "RON",
            IssueDate = new DateTime(2026, 3, 7), Client = new Client { Name = "Ana" }, Invoices = invoices, Products = [],
        };
        await _client.CreatePaymentAsync(card);
        // Deletion by details: the type, date, value and paid invoice must all match the payment
        // created just above.
        Assert.Equal("Payment deleted", await _client.DeletePaymentAsync(new PaymentToDelete
        {
            CompanyVatCode = Cif, PaymentType = PaymentType.OrdinPlata, PaymentDate = new DateTime(2026, 3, 7), PaymentValue = 5m,
            InvoiceSeries = "FCT", InvoiceNumber = "0001",
        }));
        Assert.Contains("deleted", await _client.DeletePaymentByReceiptAsync(Cif, "CHT", "0001"));
        // Payments of 40, 10 and 5 were made; the 5 and the 40 receipt are deleted, leaving only
        // the 10 Bon.
        Assert.Equal(10m, (await _client.GetPaymentStatusAsync(Cif, "FCT", "0001"))!.PaidAmount);
    }

    [Fact]
    public async Task SeriesTaxesAndEmail_AnswerFromWhatIsKept()
    {
        await _client.CreateInvoiceAsync(NewInvoice());
        await _client.CreateEstimateAsync(new Estimate { CompanyVatCode = Cif, SeriesName = "PRF", Client = new Client { Name = "Ana" }, Products = Products() });

        // Series are derived from the kept documents. One invoice makes FCT with next number 2,
        // one estimate makes PRF, and no receipt was issued.
        var series = Assert.Single((await _client.GetSeriesAsync(Cif, SeriesType.Invoice))!);
        Assert.Equal(("FCT", 2L, SeriesType.Invoice), (series.Name, series.NextNumber, series.Type));
        Assert.Equal("PRF", Assert.Single((await _client.GetSeriesAsync(Cif, SeriesType.Proforma))!).Name);
        Assert.Empty((await _client.GetSeriesAsync(Cif, SeriesType.Receipt))!);
        Assert.Equal(2, (await _client.GetSeriesAsync(Cif))!.Count);
        // Taxes are answered from those on the kept products. The estimate repeats the same two,
        // yet the list holds each only once.
        Assert.Equal(new[] { ("Normala", 19m), ("Redusa", 9m) }, (await _client.GetTaxesAsync(Cif))!.Select(t => (t.Name, t.Percentage)));

        var email = new EmailDocument
        {
            Type = DocumentType.Invoice, CompanyVatCode = Cif, SeriesName = "FCT", Number = "0001", To = "ana@mail.test",
            Subject = "Factura ta", BodyText = "Mulțumim",
        };
        Assert.Equal("Email sent to ana@mail.test", await _client.SendDocumentAsync(email));
        var sent = Assert.Single(_store.Emails);
        Assert.Equal(("Factura ta", "Mulțumim"), (sent.Subject, sent.BodyText));

        email.Number = "0099";
        // Emailing a number that does not exist fails as ServerException, not as
        // ValidationException.
        await Assert.ThrowsAsync<ServerException>(() => _client.SendDocumentAsync(email));
    }

    [Fact]
    public async Task Errors_BecomeExceptions()
    {
        var stranger = new SmartBillCloudApiClient(_url, "shop@mail.test", "wrong");
        // A wrong token maps to UnauthorizedAccessException for the taxes call, while the email
        // call below surfaces as ServerException.
        Assert.Equal("Authentication failed", (await Assert.ThrowsAsync<UnauthorizedAccessException>(() => stranger.GetTaxesAsync(Cif))).Message);
        await Assert.ThrowsAsync<ServerException>(() => stranger.SendDocumentAsync(new EmailDocument
        {
            Type = DocumentType.Invoice, CompanyVatCode = Cif, SeriesName = "FCT", Number = "0001", To = "ana@mail.test", Subject = "S", BodyText = "B",
        }));

        var empty = NewInvoice();
        empty.Products = [];
        // An invoice without products is refused with ValidationException.
        await Assert.ThrowsAsync<ValidationException>(() => _client.CreateInvoiceAsync(empty));
    }

    [Fact]
    public void Mappers_FormatWhatIsSent()
    {
        var dto = NewInvoice().ToInvoiceDto();
        // Dates are sent as yyyy-MM-dd strings, and optional parts left unset stay null.
        Assert.Equal(("2026-03-05", "2026-04-05"), (dto.IssueDate, dto.DueDate));
        Assert.Null(dto.DeliveryDate);
        Assert.Null(dto.Estimate);
        Assert.Null(dto.Payment);

        // The POST request holds the JSON body as its only parameter. issuerCnp, never set on the
        // invoice, is absent, and the client name loses its diacritic.
        var body = (string)SmartBillCloudApiClient.BuildPostRequest("/invoice", dto).Parameters.Single().Value!;
        Assert.Contains("\"name\":\"Stefan Ionescu\"", body);
        Assert.DoesNotContain("issuerCnp", body);

        var email = new EmailDocument { Type = DocumentType.Invoice, Subject = "Ab", BodyText = "" }.ToEmailDocumentDto();
        // The document type becomes a lowercase string. The subject is sent encoded rather than as
        // given, while an empty body stays empty.
        Assert.Equal(("invoice", "QWI=", ""), (email.Type, email.Subject, email.BodyText));
        Assert.Equal("estimate", new EmailDocument { Type = DocumentType.Estimate }.ToEmailDocumentDto().Type);

        var toDelete = new PaymentToDelete { PaymentType = PaymentType.OrdinPlata, PaymentDate = new DateTime(2026, 12, 1) }.ToPaymentToDeleteDto();
        // Payment types map to their Romanian display names, and the delete date uses the same
        // yyyy-MM-dd format.
        Assert.Equal(("Ordin de plată", "2026-12-01"), (toDelete.PaymentType, toDelete.PaymentDate));
        Assert.Equal("Ordin de plată", new Payment { Type = PaymentType.OrdinPlata, Client = new Client(), Products = [] }.ToPaymentDto().Type);
        Assert.Equal("Cec", PaymentType.Cec.ToSbcString());
        Assert.Equal("Alta incasare", PaymentType.AltaIncasare.ToSbcString());

        Assert.Equal(SeriesType.Proforma, new SeriesInfoDto { Name = "P", Type = "proforma" }.ToSeriesInfo().Type);
        // An unknown series type string is rejected with ArgumentException rather than mapped to a
        // default.
        Assert.Throws<ArgumentException>(() => new SeriesInfoDto { Type = "x" }.ToSeriesInfo());
    }
}
