/*
 * Short-backed codes naming a payment result: zero means approved, and every other value names a
 * refusal or error.
 */
namespace CysaTo.MobilPay.Enums;

public enum ErrorCodes : short
{
    Approved = 0,
    /// <summary>
    /// Card and issuer problems use 16 to 22, and amount or transaction refusals use 32 to 38.
    /// </summary>
    CardWithRisk = 16,
    CardNumberInvalid = 17,
    CardClosed = 18,
    CardExpired = 19,
    InsufficientFunds = 20,
    Cvv2Incorrect = 21,
    IssuerUnavailable = 22,
    AmountIncorrect = 32,
    CurrencyIncorrect = 33,
    TransactionNotPermitted = 34,
    TransactionDeclined = 35,
    TransactionRejectedByAntifraudFilters = 36,
    TransactionDeclinedBreakingTheLaw = 37,
    TransactionDeclined2 = 38,
    /// <summary>
    /// Values from 48 to 56 cover request and order-state errors. Because the values have gaps,
    /// casting any short can yield an unnamed value.
    /// </summary>
    RequestInvalid = 48,
    DuplicatePreAuth = 49,
    DuplicateAuth = 50,
    CanOnlyCancelPreAuthOrder = 51,
    CanOnlyConfirmPreAuthOrder = 52,
    CanOnlyCreditConfirmedOrder = 53,
    CreditAmountHigherThanAuthAmount = 54,
    CaptureAmountHigherThanPreAuthAmount = 55,
    DuplicateRequest = 56,
    GenericError = 99,
}
