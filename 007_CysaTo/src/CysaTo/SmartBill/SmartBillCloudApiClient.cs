/*
 * Wraps the SmartBill Cloud REST API in async methods for invoices, estimates, payments,
 * configuration lookups and document email. Each public method builds a RestRequest and hands it
 * to one of three Execute helpers. The request carries either cif, series and number parameters or
 * a JSON body from BuildPostRequest or BuildDeleteRequest. The helpers share the single RestClient
 * set up in the constructor and call RequestThrottle before sending. Typed and byte results pass
 * through CheckResponse, which turns selected HTTP statuses and errors recorded by RestSharp into
 * exceptions. The email path checks its own status object instead.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using RestSharp;
using RestSharp.Authenticators;
using RestSharp.Serializers.NewtonsoftJson;
using CysaTo.Common.Extensions;
using CysaTo.SmartBill.Dto;
using CysaTo.SmartBill.Enums;
using CysaTo.SmartBill.Exceptions;
using CysaTo.SmartBill.Interfaces;
using CysaTo.SmartBill.Models;
using CysaTo.SmartBill.Models.Responses;
using DocumentMapping;
using InvoiceMapping;
using PaymentMapping;
using RateLimiting;

namespace CysaTo.SmartBill
{
    /// <summary>
    /// SmartBill Cloud API client. Allows usage of the below implemented routes within the SmartBill Cloud API. Below are handled:
    /// Invoices - CRUD
    /// Invoices pdf show
    /// Estimates - CRUD
    /// Estimates pdf show
    /// Payments - CRUD
    /// Payments status
    /// Payment receipt text
    /// Series
    /// Taxes
    /// Send documents by email
    /// </summary>
    public class SmartBillCloudApiClient : IInvoiceService, IEstimateService, IPaymentService, IConfigService, IEmailService
    {
        /// <summary>
        /// Shared by every request. It carries the base URL, basic authentication and the JSON
        /// serializer set up once in the constructor, so each method only adds the resource,
        /// method, parameters and body.
        /// </summary>
        private readonly RestClient _restClient;

        public SmartBillCloudApiClient(string baseUrl, string username, string token)
        {
            // baseUrl must be an absolute URI, because new Uri throws UriFormatException
            // otherwise. Routes such as "/invoice" are resolved against it.
            var restOptions = new RestClientOptions { BaseUrl = new Uri(baseUrl), Encoding = Encoding.UTF8 };
            _restClient = new RestClient(restOptions)
            {
                Authenticator = new HttpBasicAuthenticator(username, token)
            };

            // These settings govern bodies added with AddJsonBody and the deserialization of
            // response Data. The camel-case names and omitted nulls match what BuildPostRequest
            // produces by hand.
            var settings = new JsonSerializerSettings()
            {
                ContractResolver = new CamelCasePropertyNamesContractResolver(),
                NullValueHandling = NullValueHandling.Ignore
            };

            _restClient.UseNewtonsoftJson(settings);
        }

        #region Invoice

        /// <summary>
        /// Create invoice
        /// </summary>
        public async Task<string?> CreateInvoiceAsync(Invoice invoice)
        {
            // The invoice is mapped to its DTO before sending. On success, response.Number is both
            // returned and written onto the caller's Invoice, so the caller's object is updated in
            // place. If no body was deserialized, null is returned and the invoice is left
            // unchanged.
            RestRequest request = BuildPostRequest(uri: "/invoice", body: invoice.ToInvoiceDto());
            var response = await ExecuteTypedAsync<SmartBillCloudResponse>(request);
            if (response != null)
            {
                invoice.Number = response.Number;
            }

            return response?.Number;
        }

        /// <summary>
        /// Get invoice pdf
        /// </summary>
        public async Task<byte[]> GetInvoicePdfAsync(string cif, string seriesName, string number)
        {
            // The three query values identify one document: the cif, the series name and the
            // number within that series.
            var request = new RestRequest(resource: "/invoice/pdf", method: Method.Get);
            request.AddParameter(name: "cif", value: cif, encode: true);
            request.AddParameter(name: "seriesname", value: seriesName, encode: true);
            request.AddParameter(name: "number", value: number, encode: true);
            // Accept asks for the raw file, so the bytes are returned as received, without JSON
            // parsing.
            request.AddHeader(name: "Accept", value: "application/octet-stream");

            // No typed body exists here, so error statuses are reported with an empty ErrorText.
            // RawBytes can be null when the server sends no body.
            return await ExecuteBytesAsync(request);
        }

        /// <summary>
        /// Delete invoice
        /// </summary>
        public async Task<string?> DeleteInvoiceAsync(string cif, string seriesName, string number)
        {
            var request = new RestRequest(resource: "/invoice", method: Method.Delete);
            request.AddParameter(name: "cif", value: cif, encode: true);
            request.AddParameter(name: "seriesname", value: seriesName, encode: true);
            request.AddParameter(name: "number", value: number, encode: true);

            var response = await ExecuteTypedAsync<SmartBillCloudResponse>(request: request);
            // A missing body or Message falls back to a fixed confirmation text, so any status
            // that does not throw counts as success. Statuses 400, 401, 403 and 500 never reach
            // this line, because CheckResponse throws for them first.
            return response?.Message ?? "Invoice deleted";
        }

        /// <summary>
        /// Cancel Invoice
        /// </summary>
        public async Task<string?> CancelInvoiceAsync(string cif, string seriesName, string number)
        {
            // Uses PUT on the cancel route with the same identifying parameters and fallback
            // pattern as DeleteInvoiceAsync.
            var request = new RestRequest(resource: "/invoice/cancel", method: Method.Put);
            request.AddParameter(name: "cif", value: cif, encode: true);
            request.AddParameter(name: "seriesname", value: seriesName, encode: true);
            request.AddParameter(name: "number", value: number, encode: true);

            var response = await ExecuteTypedAsync<SmartBillCloudResponse>(request: request);
            return response?.Message ?? "Invoice canceled";
        }

        /// <summary>
        /// Restore Invoice
        /// </summary>
        public async Task<string?> RestoreInvoiceAsync(string cif, string seriesName, string number)
        {
            // Restore mirrors cancel and differs only in route and fallback text.
            var request = new RestRequest(resource: "/invoice/restore", method: Method.Put);
            request.AddParameter(name: "cif", value: cif, encode: true);
            request.AddParameter(name: "seriesname", value: seriesName, encode: true);
            request.AddParameter(name: "number", value: number, encode: true);

            var response = await ExecuteTypedAsync<SmartBillCloudResponse>(request:request);
            return response?.Message ?? "Invoice restored";
        }
        
        #endregion Invoice

        #region Estimate
        
        /// <summary>
        /// Create estimate
        /// </summary>
        public async Task<string?> CreateEstimateAsync(Estimate estimate)
        {
            // Same write-back as CreateInvoiceAsync: estimate.Number receives the server's number
            // when a body came back.
            var request = BuildPostRequest(uri: "/estimate", body: estimate.ToEstimateDto());
            var response = await ExecuteTypedAsync<SmartBillCloudResponse>(request);
            if (response != null)
            {
                estimate.Number = response.Number;
            }

            return response?.Number;
        }

        /// <summary>
        /// Get Estimate pdf
        /// </summary>
        public async Task<byte[]> GetEstimatePdfAsync(string cif, string seriesName, string number)
        {
            var request = new RestRequest(resource: "/estimate/pdf", method: Method.Get);
            request.AddParameter(name: "cif", value: cif, encode: true);
            request.AddParameter(name: "seriesname", value: seriesName, encode: true);
            request.AddParameter(name: "number", value: number, encode: true);
            request.AddHeader(name: "Accept", value: "application/octet-stream");
            return await ExecuteBytesAsync(request);
        }

        /// <summary>
        /// Delete Estimate
        /// </summary>
        public async Task<string?> DeleteEstimateAsync(string cif, string seriesName, string number)
        {
            // Estimate delete, cancel and restore follow the invoice versions exactly and differ
            // only in route and fallback message.
            var request = new RestRequest(resource: "/estimate", method: Method.Delete);
            request.AddParameter(name: "cif", value: cif, encode: true);
            request.AddParameter(name: "seriesname", value: seriesName, encode: true);
            request.AddParameter(name: "number", value: number, encode: true);
            var response = await ExecuteTypedAsync<SmartBillCloudResponse>(request: request);
            return response?.Message ?? "Estimate deleted";
        }

        /// <summary>
        /// Cancel Estimate
        /// </summary>
        public async Task<string?> CancelEstimateAsync(string cif, string seriesName, string number)
        {
            var request = new RestRequest(resource: "/estimate/cancel", method: Method.Put);
            request.AddParameter(name: "cif", value: cif, encode: true);
            request.AddParameter(name: "seriesname", value: seriesName, encode: true);
            request.AddParameter(name: "number", value: number, encode: true);
            var response = await ExecuteTypedAsync<SmartBillCloudResponse>(request: request);
            return response?.Message ?? "Estimate canceled";
        }

        /// <summary>
        /// Restore estimate
        /// </summary>
        public async Task<string?> RestoreEstimateAsync(string cif, string seriesName, string number)
        {
            var request = new RestRequest(resource: "/estimate/restore", method: Method.Put);
            request.AddParameter(name: "cif", value: cif, encode: true);
            request.AddParameter(name: "seriesname", value: seriesName, encode: true);
            request.AddParameter(name: "number", value: number, encode: true);
            var response = await ExecuteTypedAsync<SmartBillCloudResponse>(request: request);
            return response?.Message ?? "Estimate restored";
        }
        
        #endregion Estimate


        #region Payment

        /// <summary>
        /// Create payment
        /// </summary>
        public async Task<SmartBillCloudResponse?> CreatePaymentAsync(Payment payment)
        {
            var request = BuildPostRequest(uri: "/payment", body: payment.ToPaymentDto());
            var response = await ExecuteTypedAsync<SmartBillCloudResponse>(request);
            if (response == null)
            {
                // A null body returns before the payment object is touched, so payment.Number
                // keeps its old value.
                return null;
            }

            // For Bon payments the server's Message is base64-decoded in place, so the returned
            // response carries plain text. Other payment types keep Message as sent.
            if (payment.Type == PaymentType.Bon)
            {
                response.Message = response.Message.DecodeBase64();
            }

            // Number is copied for every payment type, after any decoding.
            payment.Number = response.Number;

            return response;
        }

        /// <summary>
        /// Get receipt text
        /// </summary>
        public async Task<string> GetReceiptTextAsync(string cif, string? receiptId)
        {
            var request = new RestRequest(resource: "/payment/receipt_text", method: Method.Get);
            request.AddParameter(name: "cif", value: cif, encode: true);
            request.AddParameter(name: "receiptId", value: receiptId, encode: true);

            var response = await ExecuteTypedAsync<SmartBillCloudResponse>(request);

            // Message is base64-decoded just as in CreatePaymentAsync. A missing body or Message
            // yields the fixed text "ReceiptText received" instead of receipt content.
            return response?.Message?.DecodeBase64() ?? "ReceiptText received";
        }

        /// <summary>
        /// Delete payment
        /// </summary>
        public async Task<string?> DeletePaymentByReceiptAsync(string cif, string seriesName, string number)
        {
            // Finds the payment by cif, series and number sent as parameters, unlike
            // DeletePaymentAsync, which sends a JSON body.
            var request = new RestRequest(resource: "/payment/delete_by_receipt", method: Method.Delete);
            request.AddParameter(name: "cif", value: cif, encode: true);
            request.AddParameter(name: "seriesname", value: seriesName, encode: true);
            request.AddParameter(name: "number", value: number, encode: true);

            var response = await ExecuteTypedAsync<SmartBillCloudResponse>(request);
            return response?.Message ?? "Payment deleted";
        }

        /// <summary>
        /// Delete payment
        /// </summary>
        public async Task<string?> DeletePaymentAsync(PaymentToDelete payment)
        {
            // Sends DELETE with a JSON body serialized by the client's Newtonsoft settings at send
            // time. This path skips the RemoveDiacritics step that BuildPostRequest applies.
            var request = BuildDeleteRequest(uri: "/payment", body: payment.ToPaymentToDeleteDto());
            var response = await ExecuteTypedAsync<SmartBillCloudResponse>(request);
            return response?.Message ?? "Payment deleted";
        }

        /// <summary>
        /// Get payment status
        /// </summary>
        public async Task<PaymentStatus?> GetPaymentStatusAsync(string cif, string seriesName, string number)
        {
            var request = new RestRequest(resource: "/payment/status", method: Method.Get);
            request.AddParameter(name: "cif", value: cif, encode: true);
            request.AddParameter(name: "seriesname", value: seriesName, encode: true);
            request.AddParameter(name: "number", value: number, encode: true);

            // ExecuteTypedAsync's constraint requires PaymentStatusResponse to derive from
            // SmartBillCloudResponse. Its data is mapped to the domain PaymentStatus, and the
            // result is null when no body was deserialized.
            var response = await ExecuteTypedAsync<PaymentStatusResponse>(request);
            return response?.ToPaymentStatus();
        }

        #endregion Payment

        #region Config

        /// <summary>
        /// Returns all series from the account
        /// </summary>
        public async Task<IList<SeriesInfo>?> GetSeriesAsync(string cif, SeriesType? seriesType = null)
        {
            var request = new RestRequest(resource: "/series", method: Method.Get);
            request.AddParameter(name: "cif", value: cif, encode: true);
            // The type filter is sent only when given, as the series code its EnumMember declares
            // ("f", "p" or "c"), written by the type's own JSON converter.
            if (seriesType.HasValue)
            {
                request.AddParameter(name: "type", value: JsonConvert.SerializeObject(seriesType.Value).Trim('"'), encode: true);
            }

            var response = await ExecuteTypedAsync<SeriesResponse>(request);
            // Returns null when the body or its List is missing, so callers must tell null apart
            // from an empty list.
            return response?.List;
        }

        /// <summary>
        /// Get taxes
        /// </summary>
        public async Task<IList<Tax>?> GetTaxesAsync(string cif)
        {
            var request = new RestRequest(resource: "/tax", method: Method.Get);
            request.AddParameter(name: "cif", value: cif, encode: true);
            var response = await ExecuteTypedAsync<TaxesResponse>(request);
            // Same pattern as GetSeriesAsync: null when the body or its Taxes list did not arrive.
            return response?.Taxes;
        }

        #endregion Config

        #region Email

        /// <summary>
        /// Send document
        /// </summary>
        public async Task<string?> SendDocumentAsync(EmailDocument emailDoc)
        {
            var request = BuildPostRequest(uri: "/documents/sendemail", body: emailDoc.ToEmailDocumentDto());
            // The send-email response type has its own Status object and goes through
            // ExecuteSendDocumentAsync, which skips CheckResponse. HTTP errors are therefore
            // detected only by the Status check below.
            var response = await ExecuteSendDocumentAsync<SmartBillCloudSendDocumentResponse>(request);
            // A null response or a missing Status also fails this check, because null != 0. So the
            // method throws rather than returning, and the dereference after it always has a Status.
            if (response?.Status?.Code != 0)
            {
                // The server's status message becomes the exception text, and the fixed fallback
                // is used when none came back.
                throw new ServerException(response?.Status?.Message ?? "Email could not be sent.");
            }

            return response.Status.Message;
        }
        
        #endregion Email

        #region Execute

        /// <summary>
        /// Serializes the body into json and returns a POST request
        /// </summary>
        /// <param name="uri">Request uri</param>
        /// <param name="body">Body of type <typeparamref name="T"/></param>
        internal static RestRequest BuildPostRequest<T>(string uri, T body) where T : DtoBase
        {
            // uri is relative to the client's base URL.
            var request = new RestRequest(uri, Method.Post);

            // Rebuilt here with the same values as the client's settings, because this body is
            // serialized to a string directly rather than by RestSharp.
            var settings = new JsonSerializerSettings()
            {
                ContractResolver = new CamelCasePropertyNamesContractResolver(),
                NullValueHandling = NullValueHandling.Ignore
            };
            // Serializing first lets RemoveDiacritics run over the whole JSON text, every string
            // field of the DTO included, before it becomes the request body.
            string jsonBody = JsonConvert.SerializeObject(value: body, settings).RemoveDiacritics();
            // AddStringBody sends the text unchanged with the given content type, and RestSharp's
            // serializer is not involved.
            request.AddStringBody(body: jsonBody, "application/json");
            return request;
        }

        /// <summary>
        /// Returns a DELETE request with the body serialized as json
        /// </summary>
        /// <param name="uri">Request uri</param>
        /// <param name="body">Body of type <typeparamref name="T"/></param>
        internal static RestRequest BuildDeleteRequest<T>(string uri, T body) where T : DtoBase
        {
            var request = new RestRequest(uri, Method.Delete);
            // The body object is stored as is and serialized by the client's configured serializer
            // when the request executes.
            request.AddJsonBody(body, "application/json");
            return request;
        }

        internal async Task<byte[]> ExecuteBytesAsync(RestRequest request)
        {
            // All three execute helpers call RequestThrottle.Instance().Throttle() before each
            // send.
            RequestThrottle.Instance().Throttle();
            var restResponse = await _restClient.ExecuteAsync(request);
            // RestSharp reports HTTP failures in the response instead of throwing, so
            // CheckResponse is what turns them into exceptions here.
            CheckResponse(restResponse);
            return restResponse.RawBytes;
        }

        internal async Task<T?> ExecuteTypedAsync<T>(RestRequest request)
            where T : SmartBillCloudResponse, new()
        {
            RequestThrottle.Instance().Throttle();
            // Data is null when the body is empty or cannot be deserialized into T. Passing Data
            // to CheckResponse lets error statuses carry the server's ErrorText whenever the body
            // did parse.
            var restResponse = await _restClient.ExecuteAsync<T>(request);
            CheckResponse(restResponse, restResponse.Data);
            // Data may be null for statuses outside CheckResponse's throw list, which is why every
            // caller handles a null result.
            return restResponse.Data;
        }

        internal async Task<T> ExecuteSendDocumentAsync<T>(RestRequest request)
            where T : SmartBillCloudSendDocumentResponse, new()
        {
            RequestThrottle.Instance().Throttle();
            // No status check is made here. Every HTTP status and transport failure returns
            // whatever Data was deserialized, possibly null, and the caller must validate it.
            return (await _restClient.ExecuteAsync<T>(request)).Data;
        }

        private static void CheckResponse(RestResponse restResponse, SmartBillCloudResponse? smartBillResponse = null)
        {
            // An empty response object replaces a null one, so the ErrorText reads below never
            // dereference null.
            smartBillResponse ??= new SmartBillCloudResponse();
            switch (restResponse.StatusCode)
            {
                // 400 and 403 both map to ValidationException, 401 maps to
                // UnauthorizedAccessException, and 500 maps to ServerException with a fixed
                // message that ignores any body text.
                case System.Net.HttpStatusCode.BadRequest:
                    throw new ValidationException(smartBillResponse.ErrorText);
                case System.Net.HttpStatusCode.Unauthorized:
                    throw new UnauthorizedAccessException(smartBillResponse.ErrorText);
                case System.Net.HttpStatusCode.Forbidden:
                    throw new ValidationException(smartBillResponse.ErrorText);
                case System.Net.HttpStatusCode.InternalServerError:
                    throw new ServerException("Server responded with InternalServerError.");
                // OK, 402 and every other status, such as 404, are not treated as errors by status
                // code. They throw only if RestSharp recorded an exception during the call.
                case System.Net.HttpStatusCode.OK:
                case System.Net.HttpStatusCode.PaymentRequired:
                default:
                    CheckForRestApiExceptions(restResponse);
                    break;
            }
        }

        private static void CheckForRestApiExceptions(RestResponse restResponse)
        {
            // ErrorException holds what RestSharp caught during the call, such as a network or
            // deserialization error. It becomes the inner exception of the thrown
            // ApplicationException.
            if (restResponse.ErrorException != null)
            {
                throw new System.ApplicationException(message: "Usualy raised by deserializer errors.", restResponse.ErrorException);
            }
        }
        #endregion Execute
    }
}
