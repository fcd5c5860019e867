/*
 * End-to-end tests of the payment SOAP client against a local gateway web application, started
 * once for each test. InitializeAsync passes the merchant user and password to the gateway on the
 * command line, resolves its GatewayState from the service container and points the client at the
 * first bound URL. DisposeAsync closes the client before shutting the gateway down. Tests call the
 * client and then read or change GatewayState directly, for example marking an order paid, to
 * reach states no client call produces. The last test checks the hash helpers on their own.
 */
using System;
using System.Globalization;
using System.Linq;
using System.ServiceModel;
using System.Threading.Tasks;
using CysaTo.MobilPay.Soap;
using CysaTo.MobilPay.Soap.Models;
using CysaTo.MobilPay.Soap.Models.Request;
using CysaTo.MobilPay.Soap.Services;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using MobilPaySoap;
using Xunit;

namespace CysaTo.Tests;

public sealed class MobilPaySoapTests : IAsyncLifetime
{
    /// <summary>
    /// The same secret is given to the gateway, used to log in and used to compute account hashes.
    /// </summary>
    private const string Password = "shop-secret";
    private WebApplication _gateway = null!;
    private GatewayState _state = null!;
    private MobilPaySoapClient _client = null!;

    public async Task InitializeAsync()
    {
        // Port 0 lets the OS choose a free port; the actual address is read from Urls after the
        // gateway starts.
        _gateway = MobilPayGateway.Create(["--urls", "http://127.0.0.1:0", "--MerchantUser=shop", $"--MerchantPassword={Password}"]);
        await _gateway.StartAsync();
        _state = _gateway.Services.GetRequiredService<GatewayState>();
        _client = new MobilPaySoapClient(new BasicHttpBinding(), new EndpointAddress(_gateway.Urls.First() + "/"));
    }

    public async Task DisposeAsync()
    {
        await _client.CloseAsync();
        await _gateway.DisposeAsync();
    }

    /// <summary>
    /// The account hash is computed from password, order id, amount, "RON" and account id unless a
    /// hash is passed; the split request uses the same argument order.
    /// </summary>
    private static PaymentRequest Payment(string orderId, float amount, string? hash = null, PaymentRecurrence? recurrence = null,
        string? token = null) => new()
    {
        Account = new PaymentAccount
        {
            Id = "SHOP-1", UserName = "shop",
            Hash = hash ?? Helpers.ComputeAccountHash(Password, orderId, amount, "RON", "SHOP-1"),
        },
        Order = new PaymentOrder
        {
            Id = orderId, Description = "Order " + orderId, Amount = amount, Currency = "RON", BonusPoints = 3,
            Recurrence = recurrence,
        },
        Transaction = new PaymentTransaction { PaymentToken = token, Card = new PaymentCard { Number = "4111111111111111" } },
    };

    /// <summary>
    /// Returns the session id that action calls require.
    /// </summary>
    private async Task<string> LogIn() =>
        (await _client.LoginAsync(new LoginRequest { UserName = "shop", Password = Password })).Response.Id;

    [Fact]
    public async Task LogIn_GivesSessionsAndRefusesWrongPassword()
    {
        var first = await LogIn();
        // Each login gives a new session id; a wrong password comes back as a SOAP fault.
        Assert.NotEqual(first, await LogIn());
        await Assert.ThrowsAsync<FaultException>(() =>
            _client.LoginAsync(new LoginRequest { UserName = "shop", Password = "wrong" }));
    }

    [Fact]
    public async Task PayOperations_KeepOrdersUnpaidAndCheckTheHash()
    {
        var paid = (await _client.DoPayAsync(Payment("A1", 10.5f))).Response;
        // Code "0" is the success case; the payment URL ends with /pay/ followed by the
        // transaction id.
        Assert.Equal("0", paid.Errors.Code);
        Assert.Equal("A1", paid.Order.Id);
        Assert.Equal(10.5f, paid.Transaction.Amount);
        Assert.EndsWith("/pay/" + paid.Transaction.Id, paid.Transaction.PaymentUrl);

        Assert.Equal("0", (await _client.DoPaySAsync(Payment("A2", 5f))).Response.Errors.Code);
        Assert.Equal("0", (await _client.DoPayTAsync(Payment("A3", 6f, token: "TOKEN-1"))).Response.Errors.Code);
        Assert.Equal("0", (await _client.SendMoneyAsync(Payment("A4", 7f))).Response.Errors.Code);
        var split = new SplitRequest
        {
            Account = new PaymentAccount { Id = "SHOP-1", Hash = Helpers.ComputeAccountHash(Password, "A5", 9f, "RON", "SHOP-1") },
            OrderSplit = new PaymentOrderSplit
            {
                Id = "A5", Amount = 9f, Currency = "RON",
                Split = new PaymentSplit { Destinations = [new() { Id = "S1", Amount = "4" }, new() { Id = "S2", Amount = "5" }] },
            },
        };
        Assert.Equal("A5", (await _client.DoPaySplitAsync(split)).Response.Order.Id);
        // No pay operation marks an order paid, so every stored order is still pending.
        Assert.All(_state.Orders.Values, order => Assert.Equal(GatewayState.StatusPending, order.Status));

        // A wrong hash gives error code "16" with no transaction, and no order is stored.
        var wrongHash = (await _client.DoPayAsync(Payment("B1", 10f, hash: "0000"))).Response;
        Assert.Equal("16", wrongHash.Errors.Code);
        Assert.Null(wrongHash.Transaction);
        Assert.False(_state.Orders.ContainsKey("B1"));

        var info = (await _client.GetOrderInfoAsync(new OrderRequest { IntId = "A1" })).Response;
        // IsFinal is an int, 0 while the order is pending.
        Assert.Equal((10.5f, "RON", GatewayState.StatusPending, 0), (info.Amount!.Value, info.Currency, info.Status!.Value, info.IsFinal!.Value));
    }

    [Fact]
    public async Task Actions_NeedSessionAndFollowTheOrderStatus()
    {
        await _client.DoPayAsync(Payment("C1", 20f));
        await _client.DoPayTAsync(Payment("C2", 8f, token: "TOKEN-2"));
        var session = await LogIn();

        // Capturing an unpaid order returns code "34", and the card's bonus stays 0 while no order
        // is paid.
        Assert.Equal("34", (await _client.CaptureAsync(new ActionRequest { SessionId = session, OrderId = "C1" })).Response.Code);
        Assert.Equal(0f, (await _client.CheckBonus(new BonusRequest { Card = new PaymentCard { Number = "4111111111111111" } })).Response);

        // Once the order is marked paid in the state, capture succeeds and the card's bonus equals
        // the order's 3 bonus points.
        _state.MarkPaid("C1");
        Assert.Equal("0", (await _client.CaptureAsync(new ActionRequest { SessionId = session, OrderId = "C1" })).Response.Code);
        Assert.Equal(3f, (await _client.CheckBonus(new BonusRequest { Card = new PaymentCard { Number = "4111111111111111" } })).Response);
        Assert.Equal("0", (await _client.CreditAsync(new ActionRequest { SessionId = session, OrderId = "C1", Amount = 5f })).Response.Code);
        // Expiring C2 makes it final, with the expired status.
        Assert.Equal("0", (await _client.ExpireAsync(new ActionRequest { SessionId = session, OrderId = "C2" })).Response.Code);
        var info = (await _client.GetOrderInfoAsync(new OrderRequest { IntId = "C2" })).Response;
        Assert.Equal((GatewayState.StatusExpired, 1), (info.Status!.Value, info.IsFinal!.Value));

        // CancelToken returns how many tokens it cancelled: 1 the first time and 0 once the token
        // is gone.
        Assert.Equal(1, (await _client.CancelTokenAsync(new TokenRequest { Token = "TOKEN-2" })).Response);
        Assert.Equal(0, (await _client.CancelTokenAsync(new TokenRequest { Token = "TOKEN-2" })).Response);

        // An unknown session id or order id comes back as a fault, not as an error code.
        await Assert.ThrowsAsync<FaultException>(() => _client.CaptureAsync(new ActionRequest { SessionId = "none", OrderId = "C1" }));
        await Assert.ThrowsAsync<FaultException>(() => _client.GetOrderInfoAsync(new OrderRequest { IntId = "missing" }));
    }

    [Fact]
    public async Task Recurrence_IsChangedAndCancelled()
    {
        await _client.DoPayAsync(Payment("R1", 30f, recurrence: new PaymentRecurrence { IntervalDay = 30, PaymentNumber = 12 }));
        var session = await LogIn();
        // order is the gateway's stored object, so changes made through the client show up on it
        // directly.
        var order = _state.Orders["R1"];

        Assert.Equal("0", (await _client.ModifyRecurrenceIntervalAsync(new ModifyRecurrenceIntervalRequest { SessionId = session, OrderId = "R1", Interval = 7 })).Response.Code);
        Assert.Equal(7, order.Recurrence!.IntervalDay);
        Assert.Equal("0", (await _client.ModifyRecurrencePriceAsync(new ModifyRecurrencePriceRequest { SessionId = session, OrderId = "R1", Price = 25f })).Response.Code);
        Assert.Equal(25f, order.Amount);
        Assert.Equal("0", (await _client.MoveRecurrenceAsync(new MoveRecurrenceRequest { SessionId = session, OrderId = "R1", RecurrenceDate = "2027-01-15" })).Response.Code);
        Assert.Equal("2027-01-15", order.NextRecurrence);
        Assert.Equal("0", (await _client.CancelRecurrenceAsync(new CancelRecurrenceRequest { SessionId = session, OrderId = "R1" })).Response.Code);
        Assert.Null(order.Recurrence);
        // Once recurrence has been cancelled, cancelling it again faults.
        await Assert.ThrowsAsync<FaultException>(() => _client.CancelRecurrenceAsync(new CancelRecurrenceRequest { SessionId = session, OrderId = "R1" }));
    }

    [Fact]
    public async Task GetPurchase_IsSentOneWay()
    {
        // GetPurchase has no reply; the gateway records the id in Purchases.
        await _client.GetPurchaseAsync("P-77");
        Assert.Equal("P-77", Assert.Single(_state.Purchases));
    }

    [Fact]
    public void Hashes_MatchKnownValuesAndRejectMissingParts()
    {
        // Md5Hash gives lowercase hex, and whitespace-only input gives null.
        Assert.Equal("5f933566e6a228758725650790720349", Helpers.Md5Hash("password"));
        Assert.Null(Helpers.Md5Hash(" "));

        var culture = CultureInfo.CurrentCulture;
        try
        {
            // The hash is the same under invariant and ro-RO cultures, so the amount is formatted
            // without the current culture's decimal comma; the original culture is restored in
            // finally.
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            Assert.Equal("99efcfeaad3bd871795b3dc395fd5588e42a8fea", Helpers.ComputeAccountHash("password", "1", 10.5f, "RON", "acc"));
            CultureInfo.CurrentCulture = CultureInfo.GetCultureInfo("ro-RO");
            Assert.Equal("99efcfeaad3bd871795b3dc395fd5588e42a8fea", Helpers.ComputeAccountHash("password", "1", 10.5f, "RON", "acc"));
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }

        // A null amount or an empty order id gives null instead of a hash.
        Assert.Null(Helpers.ComputeAccountHash("password", "1", null, "RON", "acc"));
        Assert.Null(Helpers.ComputeAccountHash("password", "", 1f, "RON", "acc"));
    }
}
