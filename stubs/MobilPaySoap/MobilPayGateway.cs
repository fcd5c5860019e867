// Stand-in for the MobilPay SOAP gateway: a billing service that cannot be had here. It speaks
// SOAP 1.1 as CysaTo.MobilPay.Soap's client does and keeps orders in memory. It answers unpaid:
// no order is reported paid unless a test calls GatewayState.MarkPaid itself.
using System.Collections.Concurrent;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using CysaTo.MobilPay.Soap;
using CysaTo.MobilPay.Soap.Models;
using CysaTo.MobilPay.Soap.Models.Request;
using CysaTo.MobilPay.Soap.Models.Response;

namespace MobilPaySoap;

public static class MobilPayGateway
{
    private const string SoapNamespace = "http://schemas.xmlsoap.org/soap/envelope/";
    private const string ServiceNamespace = "http://tempuri.org/";

    /// <summary>
    /// Builds the stand-in; the merchant's user and password come from MerchantUser and
    /// MerchantPassword in the configuration (command line: --MerchantUser=... --MerchantPassword=...).
    /// </summary>
    public static WebApplication Create(string[] args)
    {
        var builder = WebApplication.CreateBuilder(args);
        builder.Logging.ClearProviders();
        builder.Services.AddSingleton(new GatewayState(
            builder.Configuration["MerchantUser"] ?? "demo",
            builder.Configuration["MerchantPassword"] ?? "demo-password"));
        var app = builder.Build();
        app.MapPost("/", Handle);
        return app;
    }

    private static async Task Handle(HttpContext context, GatewayState state)
    {
        var action = context.Request.Headers["SOAPAction"].ToString().Trim('"');
        var document = await XDocument.LoadAsync(context.Request.Body, LoadOptions.None, context.RequestAborted);
        var wrapper = document.Root!.Element(XName.Get("Body", SoapNamespace))!.Elements().First();
        var request = wrapper.Elements().FirstOrDefault();

        T Read<T>() => (T)new XmlSerializer(typeof(T), new XmlRootAttribute(request!.Name.LocalName)).Deserialize(request.CreateReader())!;

        try
        {
            object result = action switch
            {
                "logIn" => state.LogIn(Read<LoginRequest>()),
                "doPay" or "doPayS" or "doPayT" or "sendMoney" => state.Pay(Read<PaymentRequest>(), context.Request),
                "doPaySplit" => state.PaySplit(Read<SplitRequest>(), context.Request),
                "getInfo" => state.GetInfo(Read<OrderRequest>()),
                "capture" or "credit" or "expire" => state.Act(action, Read<ActionRequest>()),
                "cancelRecurrence" => state.CancelRecurrence(Read<CancelRecurrenceRequest>()),
                "moveRecurrence" => state.MoveRecurrence(Read<MoveRecurrenceRequest>()),
                "modifyRecurrencePrice" => state.ModifyRecurrencePrice(Read<ModifyRecurrencePriceRequest>()),
                "modifyRecurrenceInterval" => state.ModifyRecurrenceInterval(Read<ModifyRecurrenceIntervalRequest>()),
                "checkBonus" => state.CheckBonus(Read<BonusRequest>()),
                "cancelToken" => state.CancelToken(Read<TokenRequest>()),
                "getPurchase" => state.GetPurchase(request),
                _ => throw new SoapFault($"Unknown action '{action}'"),
            };

            if (result is Accepted)
            {
                context.Response.StatusCode = StatusCodes.Status202Accepted;
                return;
            }

            await WriteEnvelope(context, 200, writer =>
            {
                writer.WriteStartElement(action + "Response", ServiceNamespace);
                var resultName = action + "Result";
                if (result is int or float)
                {
                    writer.WriteElementString(resultName, "", Convert.ToString(result, System.Globalization.CultureInfo.InvariantCulture));
                }
                else
                {
                    var namespaces = new XmlSerializerNamespaces();
                    namespaces.Add("xsi", "http://www.w3.org/2001/XMLSchema-instance");
                    new XmlSerializer(result.GetType(), new XmlRootAttribute(resultName)).Serialize(writer, result, namespaces);
                }

                writer.WriteEndElement();
            });
        }
        catch (SoapFault fault)
        {
            await WriteEnvelope(context, 500, writer =>
            {
                writer.WriteStartElement("Fault", SoapNamespace);
                writer.WriteElementString("faultcode", "", "s:Client");
                writer.WriteElementString("faultstring", "", fault.Message);
                writer.WriteEndElement();
            });
        }
    }

    private static async Task WriteEnvelope(HttpContext context, int statusCode, Action<XmlWriter> body)
    {
        var stream = new MemoryStream();
        using (var writer = XmlWriter.Create(stream, new XmlWriterSettings { Encoding = new System.Text.UTF8Encoding(false) }))
        {
            writer.WriteStartElement("s", "Envelope", SoapNamespace);
            writer.WriteStartElement("s", "Body", SoapNamespace);
            body(writer);
            writer.WriteEndElement();
            writer.WriteEndElement();
        }

        context.Response.StatusCode = statusCode;
        context.Response.ContentType = "text/xml; charset=utf-8";
        await context.Response.Body.WriteAsync(stream.ToArray());
    }
}

public sealed class SoapFault(string message) : Exception(message);

public sealed class Accepted;

/// <summary>
/// What the stand-in holds: sessions, orders, payment tokens and purchases, all in memory.
/// </summary>
public sealed class GatewayState(string merchantUser, string merchantPassword)
{
    public const int StatusPending = 1;
    public const int StatusPaid = 2;
    public const int StatusCaptured = 3;
    public const int StatusCredited = 4;
    public const int StatusExpired = 5;

    public sealed class KeptOrder
    {
        public required string Id { get; init; }
        public string? Description { get; init; }
        public float Amount { get; set; }
        public required string Currency { get; init; }
        public int Status { get; set; } = StatusPending;
        public float Credited { get; set; }
        public float BonusPoints { get; init; }
        public string? CardNumber { get; init; }
        public string? TransactionId { get; init; }
        public PaymentRecurrence? Recurrence { get; set; }
        public string? NextRecurrence { get; set; }
    }

    private readonly ConcurrentDictionary<string, bool> _sessions = new();
    private readonly ConcurrentDictionary<string, bool> _tokens = new();

    public ConcurrentDictionary<string, KeptOrder> Orders { get; } = new();

    public ConcurrentQueue<string> Purchases { get; } = new();

    /// <summary>
    /// The only way an order becomes paid: a test's own call.
    /// </summary>
    public void MarkPaid(string orderId) => Orders[orderId].Status = StatusPaid;

    public LoginResponse LogIn(LoginRequest request)
    {
        if (request.UserName != merchantUser || request.Password != merchantPassword)
        {
            throw new SoapFault("Invalid user name or password");
        }

        var session = Guid.NewGuid().ToString("N");
        _sessions[session] = true;
        return new LoginResponse { Id = session };
    }

    public PaymentResponse Pay(PaymentRequest request, HttpRequest http)
    {
        var order = request.Order;
        return Keep(request.Account, order.Id, order.Description, order.Amount, order.Currency, order.BonusPoints,
            order.Recurrence, request.Transaction, http, response => response.Order = order);
    }

    public PaymentResponse PaySplit(SplitRequest request, HttpRequest http)
    {
        var order = request.OrderSplit;
        var destinations = order.Split?.Destinations ?? [];
        var splitTotal = destinations.Sum(d => float.Parse(d.Amount, System.Globalization.CultureInfo.InvariantCulture));
        if (destinations.Length > 0 && Math.Abs(splitTotal - (order.Amount ?? 0)) > 0.001)
        {
            return Failed("32", "Split amounts do not add up to the order amount");
        }

        return Keep(request.Account, order.Id, order.Description, order.Amount, order.Currency, order.BonusPoints,
            order.Recurrence, request.Transaction, http, response => response.Order = new PaymentOrder
            {
                Id = order.Id, Description = order.Description, Amount = order.Amount, Currency = order.Currency,
            });
    }

    private PaymentResponse Keep(PaymentAccount account, string orderId, string description, float? amount, string currency,
        float? bonusPoints, PaymentRecurrence recurrence, PaymentTransaction transaction, HttpRequest http,
        Action<PaymentResponse> echo)
    {
        var expected = Helpers.ComputeAccountHash(merchantPassword, orderId, amount, currency, account?.Id);
        if (expected == null || account!.Hash != expected)
        {
            return Failed("16", "Invalid account hash");
        }

        if (Orders.ContainsKey(orderId))
        {
            return Failed("17", $"Order {orderId} exists already");
        }

        if (!string.IsNullOrEmpty(transaction?.PaymentToken))
        {
            _tokens[transaction.PaymentToken] = true;
        }

        var kept = new KeptOrder
        {
            Id = orderId, Description = description, Amount = amount!.Value, Currency = currency,
            BonusPoints = bonusPoints ?? 0, CardNumber = transaction?.Card?.Number, Recurrence = recurrence,
            TransactionId = Guid.NewGuid().ToString("N"),
        };
        Orders[orderId] = kept;

        var response = new PaymentResponse
        {
            Errors = new ResponseErrors { Code = "0", Message = "Pending" },
            Transaction = new TransactionResponse
            {
                Id = kept.TransactionId, Amount = kept.Amount, Currency = currency, CurrentPaymentCount = 0,
                PaymentUrl = $"{http.Scheme}://{http.Host}/pay/{kept.TransactionId}",
            },
        };
        echo(response);
        return response;
    }

    private static PaymentResponse Failed(string code, string message) =>
        new() { Errors = new ResponseErrors { Code = code, Message = message } };

    public OrderResponse GetInfo(OrderRequest request)
    {
        var order = Find(request.IntId);
        return new OrderResponse
        {
            Id = order.Id, Description = order.Description, Amount = order.Amount, Currency = order.Currency,
            Status = order.Status, IsFinal = order.Status is StatusCredited or StatusExpired ? 1 : 0,
        };
    }

    public ResponseErrors Act(string action, ActionRequest request)
    {
        var order = FindWithSession(request.SessionId, request.OrderId);
        switch (action)
        {
            case "capture" when order.Status == StatusPaid:
                order.Status = StatusCaptured;
                break;
            case "credit" when order.Status is StatusPaid or StatusCaptured
                               && (request.Amount ?? order.Amount) <= order.Amount - order.Credited:
                order.Credited += request.Amount ?? order.Amount;
                order.Status = StatusCredited;
                break;
            case "expire" when order.Status == StatusPending:
                order.Status = StatusExpired;
                break;
            default:
                return new ResponseErrors { Code = "34", Message = $"Cannot {action} order {order.Id} in status {order.Status}" };
        }

        return Done();
    }

    public ResponseErrors CancelRecurrence(CancelRecurrenceRequest request)
    {
        var order = FindRecurring(request.SessionId, request.OrderId);
        order.Recurrence = null;
        return Done();
    }

    public ResponseErrors MoveRecurrence(MoveRecurrenceRequest request)
    {
        FindRecurring(request.SessionId, request.OrderId).NextRecurrence = request.RecurrenceDate;
        return Done();
    }

    public ResponseErrors ModifyRecurrencePrice(ModifyRecurrencePriceRequest request)
    {
        FindRecurring(request.SessionId, request.OrderId).Amount = request.Price!.Value;
        return Done();
    }

    public ResponseErrors ModifyRecurrenceInterval(ModifyRecurrenceIntervalRequest request)
    {
        FindRecurring(request.SessionId, request.OrderId).Recurrence!.IntervalDay = request.Interval;
        return Done();
    }

    /// <summary>
    /// The bonus points of the orders paid with that card.
    /// </summary>
    public float CheckBonus(BonusRequest request) =>
        Orders.Values.Where(o => o.CardNumber == request.Card?.Number && o.Status is StatusPaid or StatusCaptured)
            .Sum(o => o.BonusPoints);

    /// <summary>
    /// 1 when the token was held and is now cancelled, 0 otherwise.
    /// </summary>
    public int CancelToken(TokenRequest request) => _tokens.TryRemove(request.Token ?? "", out _) ? 1 : 0;

    public Accepted GetPurchase(XElement? request)
    {
        Purchases.Enqueue(request?.Value ?? "");
        return new Accepted();
    }

    private static ResponseErrors Done() => new() { Code = "0", Message = "OK" };

    private KeptOrder Find(string orderId) =>
        Orders.TryGetValue(orderId ?? "", out var order) ? order : throw new SoapFault($"Unknown order '{orderId}'");

    private KeptOrder FindWithSession(string sessionId, string orderId) =>
        _sessions.ContainsKey(sessionId ?? "") ? Find(orderId) : throw new SoapFault("Invalid session");

    private KeptOrder FindRecurring(string sessionId, string orderId)
    {
        var order = FindWithSession(sessionId, orderId);
        return order.Recurrence != null ? order : throw new SoapFault($"Order '{orderId}' has no recurrence");
    }
}
