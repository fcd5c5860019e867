/*
 * Wraps a WCF ClientBase proxy around the payment gateway's SOAP operations. Each operation comes
 * as a pair: an explicit IMobilPaySoap member hands a message-contract wrapper to the channel, and
 * a public overload of the same name builds that wrapper around a binding-model request and calls
 * the explicit member through an interface cast. The first constructor takes the binding and
 * address from an EndpointConfiguration value, and both helpers throw InvalidOperationException
 * for anything but Sandbox or Live. OpenAsync and CloseAsync turn the Begin/End open and close
 * calls into Tasks. Replies come back as the message-contract types below, with the result in
 * their Response field.
 */
using CysaTo.MobilPay.Soap.Models;
using CysaTo.MobilPay.Soap.Services.Request;
using CysaTo.MobilPay.Soap.Services.Response;
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading.Tasks;
using BindingRequest = CysaTo.MobilPay.Soap.Models.Request;
using BindingResponse = CysaTo.MobilPay.Soap.Models.Response;

namespace CysaTo.MobilPay.Soap.Services
{
    /// <summary>
    /// Implementing IMobilPaySoap on the client itself lets the explicit members meet the contract
    /// while the public overloads, with the same names, take binding-model requests instead.
    /// </summary>
    public class MobilPaySoapClient : ClientBase<IMobilPaySoap>, IMobilPaySoap
    {
        /// <summary>
        /// The binding and the address both come from the same value. Arguments are evaluated left
        /// to right, so an unknown value makes the binding helper throw before any address is
        /// built.
        /// </summary>
        public MobilPaySoapClient(EndpointConfiguration endpointConfiguration)
            : base(GetBindingForEndpoint(endpointConfiguration), GetEndpointAddress(endpointConfiguration))
        {
        }

        /// <summary>
        /// Points the client at another address, such as a gateway stand-in on this machine.
        /// </summary>
        public MobilPaySoapClient(Binding binding, EndpointAddress remoteAddress)
            : base(binding, remoteAddress)
        {
        }

        /// <summary>
        /// An explicit implementation is reachable only through an IMobilPaySoap reference. It
        /// passes the wrapper straight to the channel that ClientBase builds from the constructor's
        /// binding and address.
        /// </summary>
        Task<CancelRecurrenceResponse> IMobilPaySoap.CancelRecurrenceAsync(CancelRecurrenceRequest request)
        {
            return base.Channel.CancelRecurrenceAsync(request);
        }

        public Task<CancelRecurrenceResponse> CancelRecurrenceAsync(BindingRequest.CancelRecurrenceRequest request)
        {
            // The caller's model object becomes the single Request member of the operation's
            // message contract. Nothing is checked here, so a null request reaches the channel as
            // is.
            var req = new CancelRecurrenceRequest
            {
                Request = request
            };
            // The cast is what reaches the explicit member. Without it, overload resolution would
            // look only at the public method, whose parameter type does not take the wrapper.
            return ((IMobilPaySoap)this).CancelRecurrenceAsync(req);
        }

        Task<MoveRecurrenceResponse> IMobilPaySoap.MoveRecurrenceAsync(MoveRecurrenceRequest request)
        {
            return base.Channel.MoveRecurrenceAsync(request);
        }

        /// <summary>
        /// Uses the same wrap-and-forward steps as CancelRecurrenceAsync; only the model, wrapper
        /// and reply types change.
        /// </summary>
        public Task<MoveRecurrenceResponse> MoveRecurrenceAsync(BindingRequest.MoveRecurrenceRequest request)
        {
            var req = new MoveRecurrenceRequest
            {
                Request = request
            };

            return ((IMobilPaySoap)this).MoveRecurrenceAsync(req);
        }

        Task<ModifyRecurrencePriceResponse> IMobilPaySoap.ModifyRecurrencePriceAsync(ModifyRecurrencePriceRequest request)
        {
            return base.Channel.ModifyRecurrencePriceAsync(request);
        }

        /// <summary>
        /// Wraps a ModifyRecurrencePriceRequest model; the awaited reply carries ResponseErrors in
        /// Response.
        /// </summary>
        public Task<ModifyRecurrencePriceResponse> ModifyRecurrencePriceAsync(BindingRequest.ModifyRecurrencePriceRequest request)
        {
            var req = new ModifyRecurrencePriceRequest
            {
                Request = request
            };

            return ((IMobilPaySoap)this).ModifyRecurrencePriceAsync(req);
        }

        Task<ModifyRecurrenceIntervalResponse> IMobilPaySoap.ModifyRecurrenceIntervalAsync(ModifyRecurrenceIntervalRequest request)
        {
            return base.Channel.ModifyRecurrenceIntervalAsync(request);
        }

        /// <summary>
        /// Wraps a ModifyRecurrenceIntervalRequest model; the awaited reply carries ResponseErrors
        /// in Response.
        /// </summary>
        public Task<ModifyRecurrenceIntervalResponse> ModifyRecurrenceIntervalAsync(BindingRequest.ModifyRecurrenceIntervalRequest request)
        {
            var req = new ModifyRecurrenceIntervalRequest
            {
                Request = request
            };

            return ((IMobilPaySoap)this).ModifyRecurrenceIntervalAsync(req);
        }

        Task<GetOrderInfoResponse> IMobilPaySoap.GetOrderInfoAsync(GetOrderInfoRequest request)
        {
            return base.Channel.GetOrderInfoAsync(request);
        }

        /// <summary>
        /// The model type is OrderRequest while the wrapper is GetOrderInfoRequest; the awaited
        /// reply holds an OrderResponse.
        /// </summary>
        public Task<GetOrderInfoResponse> GetOrderInfoAsync(BindingRequest.OrderRequest request)
        {
            var req = new GetOrderInfoRequest
            {
                Request = request
            };

            return ((IMobilPaySoap)this).GetOrderInfoAsync(req);
        }

        Task IMobilPaySoap.GetPurchaseAsync(GetPurchaseRequest request)
        {
            return base.Channel.GetPurchaseAsync(request);
        }

        /// <summary>
        /// Takes any object as the request body, and the returned Task has no result value, so a
        /// caller can only await completion or catch a fault.
        /// </summary>
        public Task GetPurchaseAsync(object req)
        {
            var r = new GetPurchaseRequest
            {
                Request = req
            };

            return ((IMobilPaySoap)this).GetPurchaseAsync(r);
        }

        Task<DoPayResponse> IMobilPaySoap.DoPayAsync(DoPayRequest request)
        {
            return base.Channel.DoPayAsync(request);
        }

        /// <summary>
        /// DoPayAsync, DoPaySAsync, DoPayTAsync and SendMoneyAsync each accept the same
        /// PaymentRequest model. They differ only in the wrapper type and the channel operation the
        /// request goes through.
        /// </summary>
        public Task<DoPayResponse> DoPayAsync(BindingRequest.PaymentRequest request)
        {
            var req = new DoPayRequest
            {
                Request = request
            };

            return ((IMobilPaySoap)this).DoPayAsync(req);
        }

        Task<CheckBonusResponse> IMobilPaySoap.CheckBonus(CheckBonusRequest request)
        {
            return base.Channel.CheckBonus(request);
        }

        /// <summary>
        /// The method has no Async suffix but still returns a Task; the awaited CheckBonusResponse
        /// holds its result as a float in Response.
        /// </summary>
        public Task<CheckBonusResponse> CheckBonus(BindingRequest.BonusRequest request)
        {
            var req = new CheckBonusRequest
            {
                Request = request
            };

            return ((IMobilPaySoap)this).CheckBonus(req);
        }

        Task<DoPaySResponse> IMobilPaySoap.DoPaySAsync(DoPaySRequest request)
        {
            return base.Channel.DoPaySAsync(request);
        }

        public Task<DoPaySResponse> DoPaySAsync(BindingRequest.PaymentRequest request)
        {
            var req = new DoPaySRequest
            {
                Request = request
            };

            return ((IMobilPaySoap)this).DoPaySAsync(req);
        }

        Task<DoPayTResponse> IMobilPaySoap.DoPayTAsync(DoPayTRequest request)
        {
            return base.Channel.DoPayTAsync(request);
        }

        public Task<DoPayTResponse> DoPayTAsync(BindingRequest.PaymentRequest request)
        {
            var req = new DoPayTRequest
            {
                Request = request
            };

            return ((IMobilPaySoap)this).DoPayTAsync(req);
        }

        Task<SendMoneyResponse> IMobilPaySoap.SendMoneyAsync(SendMoneyRequest request)
        {
            return base.Channel.SendMoneyAsync(request);
        }

        public Task<SendMoneyResponse> SendMoneyAsync(BindingRequest.PaymentRequest request)
        {
            var req = new SendMoneyRequest
            {
                Request = request
            };

            return ((IMobilPaySoap)this).SendMoneyAsync(req);
        }

        Task<DoPaySplitResponse> IMobilPaySoap.DoPaySplitAsync(DoPaySplitRequest request)
        {
            return base.Channel.DoPaySplitAsync(request);
        }

        /// <summary>
        /// Uses a SplitRequest model rather than PaymentRequest, though the reply still holds a
        /// PaymentResponse.
        /// </summary>
        public Task<DoPaySplitResponse> DoPaySplitAsync(BindingRequest.SplitRequest request)
        {
            var req = new DoPaySplitRequest
            {
                Request = request
            };

            return ((IMobilPaySoap)this).DoPaySplitAsync(req);
        }

        Task<CancelTokenResponse> IMobilPaySoap.CancelTokenAsync(CancelTokenRequest request)
        {
            return base.Channel.CancelTokenAsync(request);
        }

        /// <summary>
        /// The awaited CancelTokenResponse holds a plain int in Response rather than an error
        /// object.
        /// </summary>
        public Task<CancelTokenResponse> CancelTokenAsync(BindingRequest.TokenRequest request)
        {
            var req = new CancelTokenRequest
            {
                Request = request
            };

            return ((IMobilPaySoap)this).CancelTokenAsync(req);
        }

        Task<CaptureResponse> IMobilPaySoap.CaptureAsync(CaptureRequest request)
        {
            return base.Channel.CaptureAsync(request);
        }

        /// <summary>
        /// CaptureAsync, CreditAsync and ExpireAsync share the ActionRequest model, and each reply
        /// carries ResponseErrors.
        /// </summary>
        public Task<CaptureResponse> CaptureAsync(BindingRequest.ActionRequest request)
        {
            var req = new CaptureRequest
            {
                Request = request
            };

            return ((IMobilPaySoap)this).CaptureAsync(req);
        }

        Task<CreditResponse> IMobilPaySoap.CreditAsync(CreditRequest request)
        {
            return base.Channel.CreditAsync(request);
        }

        public Task<CreditResponse> CreditAsync(BindingRequest.ActionRequest request)
        {
            var req = new CreditRequest
            {
                Request = request
            };

            return ((IMobilPaySoap)this).CreditAsync(req);
        }

        Task<ExpireResponse> IMobilPaySoap.ExpireAsync(ExpireRequest request)
        {
            return base.Channel.ExpireAsync(request);
        }

        public Task<ExpireResponse> ExpireAsync(BindingRequest.ActionRequest request)
        {
            var req = new ExpireRequest
            {
                Request = request
            };

            return ((IMobilPaySoap)this).ExpireAsync(req);
        }

        Task<LoginResponse> IMobilPaySoap.LoginAsync(LoginRequest request)
        {
            return base.Channel.LoginAsync(request);
        }

        /// <summary>
        /// Each wrapper here is built with object-initializer syntax like the others; the reply's
        /// Response holds the model-level LoginResponse.
        /// </summary>
        public Task<LoginResponse> LoginAsync(BindingRequest.LoginRequest request)
        {
            var req = new LoginRequest()
            {
                Request = request
            };

            return ((IMobilPaySoap)this).LoginAsync(req);
        }

        /// <summary>
        /// BeginOpen starts opening at once. FromAsync returns a Task that completes when EndOpen
        /// runs, so an open failure surfaces as a faulted Task. The method is virtual so subclasses
        /// can replace it.
        /// </summary>
        public virtual Task OpenAsync()
        {
            return Task.Factory.FromAsync(((ICommunicationObject)this).BeginOpen(null, null), ((ICommunicationObject)this).EndOpen);
        }

        /// <summary>
        /// Uses the same adapter for closing: the Task faults if EndClose throws.
        /// </summary>
        public virtual Task CloseAsync()
        {
            return Task.Factory.FromAsync(((ICommunicationObject)this).BeginClose(null, null), ((ICommunicationObject)this).EndClose);
        }

        /// <summary>
        /// Both known endpoints get an identical binding. Only the address from GetEndpointAddress
        /// differs between them.
        /// </summary>
        private static Binding GetBindingForEndpoint(EndpointConfiguration endpointConfiguration)
        {
            if (endpointConfiguration == EndpointConfiguration.Sandbox ||
                endpointConfiguration == EndpointConfiguration.Live)
            {
                // Transport security means HTTPS. Raising MaxBufferSize and MaxReceivedMessageSize
                // together to int.MaxValue, with maximum reader quotas, lifts WCF's default
                // message-size limits; buffered transfer requires the two sizes to match. With
                // AllowCookies, cookies from a reply are sent again on later calls through this
                // client.
                var result = new BasicHttpBinding(BasicHttpSecurityMode.Transport)
                {
                    MaxBufferSize = int.MaxValue,
                    ReaderQuotas = System.Xml.XmlDictionaryReaderQuotas.Max,
                    MaxReceivedMessageSize = int.MaxValue,
                    AllowCookies = true
                };
                return result;
            }
            else
            {
                throw new System.InvalidOperationException(string.Format("Could not find endpoint with name \'{0}\'.", endpointConfiguration));
            }
        }

        /// <summary>
        /// Example: (EndpointConfiguration)5 matches no case and throws "Could not find endpoint
        /// with name '5'.", although the constructor's binding helper throws first.
        /// </summary>
        private static EndpointAddress GetEndpointAddress(EndpointConfiguration endpointConfiguration)
        {
            switch (endpointConfiguration)
            {
                case EndpointConfiguration.Sandbox:
                    return new EndpointAddress("https://sandboxsecure.mobilpay.ro/api/mobilpay.soap/mobilpaysoap.asmx");
                case EndpointConfiguration.Live:
                    return new EndpointAddress("https://secure.mobilpay.ro/mapi/mobilpay.soap/mobilpaysoap.asmx");
                default:
                    throw new InvalidOperationException($"Could not find endpoint with name \'{endpointConfiguration}\'.");
            }
        }

        /// <summary>
        /// Sandbox is 0 and Live is 1, so a default-initialized value selects Sandbox.
        /// </summary>
        public enum EndpointConfiguration
        {
            Sandbox,
            Live
        }
    }
}
