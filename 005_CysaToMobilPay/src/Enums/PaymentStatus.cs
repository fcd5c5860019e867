namespace CysaTo.MobilPay.Enums;

public enum PaymentStatus : short
{
    /// <summary>
    /// Backed by short and set to -1 so that an unassigned status stays distinct from New, which is
    /// zero and the default.
    /// </summary>
    Unset = -1,
    /* The status associate with a new order */
    New = 0,
    /* The client has initiated the payment; ideally, this status should be set 
     * once the user returns from the mobilPay portal from the success page */
    PaidPending = 1,
    /* The payment has been confirmed and the funds have been captured. This happens
     * on an instant payment, or before a capture if an authorization has been sent*/
    Paid = 2,
    /* A payment that was previously authorized and just confirmed*/
    ConfirmedPending = 3,
    /* A payment that was authorized and captured */
    Confirmed = 4,
    /* The amount for the order has been refunded to the client */
    Credit = 5,
    /* The payment was canceled before settlement */
    Canceled = 6,
    /* The payment has been rejected due to any reasons */
    Rejected = 7,
}
