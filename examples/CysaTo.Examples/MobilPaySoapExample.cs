/*
 * Console demo of the SOAP client against a given URL: it logs in, sends a payment request for a
 * new order, queries that order, then closes the client.
 */
using System.ServiceModel;
using CysaTo.MobilPay.Soap;
using CysaTo.MobilPay.Soap.Models;
using CysaTo.MobilPay.Soap.Models.Request;
using CysaTo.MobilPay.Soap.Services;

namespace CysaTo.Examples;

public static class MobilPaySoapExample
{
    // The merchant account the gateway stand-in starts with unless told otherwise.
    private const string User = "demo";
    private const string Password = "demo-password";

    public static async Task Run(string url)
    {
        Console.WriteLine($"== 006 MobilPay SOAP client against {url} ==");
        var client = new MobilPaySoapClient(new BasicHttpBinding(), new EndpointAddress(url));

        // Only the session id is kept and printed; the later calls do not use it.
        var session = (await client.LoginAsync(new LoginRequest { UserName = User, Password = Password })).Response.Id;
        Console.WriteLine($"session: {session}");

        // UTC ticks give each run its own order id.
        var orderId = "EX-" + DateTime.UtcNow.Ticks;
        var payment = await client.DoPayAsync(new PaymentRequest
        {
            Account = new PaymentAccount { Id = "SHOP-1", UserName = User, Hash = Helpers.ComputeAccountHash(Password, orderId, 49.9f, "RON", "SHOP-1") },
            Order = new PaymentOrder { Id = orderId, Description = "Example order", Amount = 49.9f, Currency = "RON" },
        });
        // Errors and Transaction may be null, so the null-conditional operators print empty text
        // instead of throwing.
        Console.WriteLine($"payment: code {payment.Response.Errors?.Code}, transaction {payment.Response.Transaction?.Id}, pay at {payment.Response.Transaction?.PaymentUrl}");

        var info = (await client.GetOrderInfoAsync(new OrderRequest { IntId = orderId })).Response;
        Console.WriteLine($"order {info.Id}: {info.Amount} {info.Currency}, status {info.Status}");
        await client.CloseAsync();
    }
}
