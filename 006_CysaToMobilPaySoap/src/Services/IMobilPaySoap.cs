namespace CysaTo.MobilPay.Soap.Services {
     using System;
    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;
    using System.ServiceModel;
    using System.Threading.Tasks;

    /// <summary>
    /// WCF service contract for the payment SOAP service, where each method maps to the remote
    /// operation named by its Action string. The service matches on the Action value, not the C#
    /// method name, so a method can be renamed freely, but changing an Action string breaks
    /// dispatch. Every operation uses XmlSerializerFormat with SupportFaults=true, so the
    /// XmlSerializer also reads SOAP faults, not only normal replies. The request and response
    /// classes are message contracts because none of the operations is RPC or document wrapped.
    /// Their members therefore decide the exact layout of the message body, and editing them
    /// changes what goes over the wire. ReplyAction="*" accepts a reply whatever action header it
    /// carries. GetPurchase is one-way (IsOneWay=true), so no reply message or fault ever comes
    /// back. Its Task gives no result and cannot report an error raised by the service.
    /// </summary>
    [ServiceContractAttribute]
    public interface IMobilPaySoap
    {
        
        // CODEGEN: Generating message contract since the operation cancelRecurrence is neither RPC nor document wrapped.
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        [OperationContractAttribute(Action="cancelRecurrence", ReplyAction="*")]
        System.Threading.Tasks.Task<CysaTo.MobilPay.Soap.Services.Response.CancelRecurrenceResponse> CancelRecurrenceAsync(CysaTo.MobilPay.Soap.Services.Request.CancelRecurrenceRequest request);
        
        // CODEGEN: Generating message contract since the operation moveRecurrence is neither RPC nor document wrapped.
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        [OperationContractAttribute(Action="moveRecurrence", ReplyAction="*")]
        System.Threading.Tasks.Task<CysaTo.MobilPay.Soap.Services.Response.MoveRecurrenceResponse> MoveRecurrenceAsync(CysaTo.MobilPay.Soap.Services.Request.MoveRecurrenceRequest request);
        
        // CODEGEN: Generating message contract since the operation modifyRecurrencePrice is neither RPC nor document wrapped.
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        [OperationContractAttribute(Action="modifyRecurrencePrice", ReplyAction="*")]
        System.Threading.Tasks.Task<CysaTo.MobilPay.Soap.Services.Response.ModifyRecurrencePriceResponse> ModifyRecurrencePriceAsync(CysaTo.MobilPay.Soap.Services.Request.ModifyRecurrencePriceRequest request);
        
        // CODEGEN: Generating message contract since the operation modifyRecurrenceInterval is neither RPC nor document wrapped.
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        [OperationContractAttribute(Action="modifyRecurrenceInterval", ReplyAction="*")]
        System.Threading.Tasks.Task<CysaTo.MobilPay.Soap.Services.Response.ModifyRecurrenceIntervalResponse> ModifyRecurrenceIntervalAsync(CysaTo.MobilPay.Soap.Services.Request.ModifyRecurrenceIntervalRequest request);
        
        // CODEGEN: Generating message contract since the operation getInfo is neither RPC nor document wrapped.
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        [OperationContractAttribute(Action="getInfo", ReplyAction="*")]
        System.Threading.Tasks.Task<CysaTo.MobilPay.Soap.Services.Response.GetOrderInfoResponse> GetOrderInfoAsync(CysaTo.MobilPay.Soap.Services.Request.GetOrderInfoRequest request);
        
        // CODEGEN: Generating message contract since the operation getPurchase is neither RPC nor document wrapped.
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        [OperationContractAttribute(Action="getPurchase", IsOneWay=true)]
        System.Threading.Tasks.Task GetPurchaseAsync(CysaTo.MobilPay.Soap.Services.Request.GetPurchaseRequest request);
        
        // CODEGEN: Generating message contract since the operation doPay is neither RPC nor document wrapped.
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        [OperationContractAttribute(Action="doPay", ReplyAction="*")]
        System.Threading.Tasks.Task<CysaTo.MobilPay.Soap.Services.Response.DoPayResponse> DoPayAsync(CysaTo.MobilPay.Soap.Services.Request.DoPayRequest request);
        
        // CODEGEN: Generating message contract since the operation checkBonus is neither RPC nor document wrapped.
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        [OperationContractAttribute(Action="checkBonus", ReplyAction="*")]
        System.Threading.Tasks.Task<CysaTo.MobilPay.Soap.Services.Response.CheckBonusResponse> CheckBonus(CysaTo.MobilPay.Soap.Services.Request.CheckBonusRequest request);
        
        // CODEGEN: Generating message contract since the operation doPayS is neither RPC nor document wrapped.
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        [OperationContractAttribute(Action="doPayS", ReplyAction="*")]
        System.Threading.Tasks.Task<CysaTo.MobilPay.Soap.Services.Response.DoPaySResponse> DoPaySAsync(CysaTo.MobilPay.Soap.Services.Request.DoPaySRequest request);
        
        // CODEGEN: Generating message contract since the operation doPayT is neither RPC nor document wrapped.
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        [OperationContractAttribute(Action="doPayT", ReplyAction="*")]
        System.Threading.Tasks.Task<CysaTo.MobilPay.Soap.Services.Response.DoPayTResponse> DoPayTAsync(CysaTo.MobilPay.Soap.Services.Request.DoPayTRequest request);
        
        // CODEGEN: Generating message contract since the operation sendMoney is neither RPC nor document wrapped.
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        [OperationContractAttribute(Action="sendMoney", ReplyAction="*")]
        System.Threading.Tasks.Task<CysaTo.MobilPay.Soap.Services.Response.SendMoneyResponse> SendMoneyAsync(CysaTo.MobilPay.Soap.Services.Request.SendMoneyRequest request);
        
        // CODEGEN: Generating message contract since the operation doPaySplit is neither RPC nor document wrapped.
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        [OperationContractAttribute(Action="doPaySplit", ReplyAction="*")]
        System.Threading.Tasks.Task<CysaTo.MobilPay.Soap.Services.Response.DoPaySplitResponse> DoPaySplitAsync(CysaTo.MobilPay.Soap.Services.Request.DoPaySplitRequest request);
        
        // CODEGEN: Generating message contract since the operation cancelToken is neither RPC nor document wrapped.
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        [OperationContractAttribute(Action="cancelToken", ReplyAction="*")]
        System.Threading.Tasks.Task<CysaTo.MobilPay.Soap.Services.Response.CancelTokenResponse> CancelTokenAsync(CysaTo.MobilPay.Soap.Services.Request.CancelTokenRequest request);
        
        // CODEGEN: Generating message contract since the operation capture is neither RPC nor document wrapped.
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        [OperationContractAttribute(Action="capture", ReplyAction="*")]
        System.Threading.Tasks.Task<CysaTo.MobilPay.Soap.Services.Response.CaptureResponse> CaptureAsync(CysaTo.MobilPay.Soap.Services.Request.CaptureRequest request);
        
        // CODEGEN: Generating message contract since the operation credit is neither RPC nor document wrapped.
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        [OperationContractAttribute(Action="credit", ReplyAction="*")]
        System.Threading.Tasks.Task<CysaTo.MobilPay.Soap.Services.Response.CreditResponse> CreditAsync(CysaTo.MobilPay.Soap.Services.Request.CreditRequest request);

        // CODEGEN: Generating message contract since the operation expire is neither RPC nor document wrapped.
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        [OperationContractAttribute(Action="expire", ReplyAction="*")]
        System.Threading.Tasks.Task<CysaTo.MobilPay.Soap.Services.Response.ExpireResponse> ExpireAsync(CysaTo.MobilPay.Soap.Services.Request.ExpireRequest request);
        
        // CODEGEN: Generating message contract since the operation logIn is neither RPC nor document wrapped.
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        [OperationContractAttribute(Action="logIn", ReplyAction="*")]
        System.Threading.Tasks.Task<CysaTo.MobilPay.Soap.Services.Response.LoginResponse> LoginAsync(CysaTo.MobilPay.Soap.Services.Request.LoginRequest request);
    }
}
