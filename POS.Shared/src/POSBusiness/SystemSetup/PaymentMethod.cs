/*
 * Payment method codes. Code 5 is unused and StoreCredit is 99, so the codes are not a contiguous
 * range.
 */
namespace POSBusiness.SystemSetup;

public enum PaymentMethod
{
    Cash = 1,
    Check = 2,
    Card = 3,
    GiftCard = 4,
    EBT = 6,
    ChargeAccount = 7,
    Custom0 = 8,
    Custom1 = 9,
    Custom2 = 10,
    Custom3 = 11,
    Custom4 = 12,
    Custom5 = 13,
    Custom6 = 14,
    Custom7 = 15,
    Custom8 = 16,
    Custom9 = 17,
    Custom10 = 18,
    StoreCredit = 99
}

public enum GiftCardPaymentMethod
{
    GiftCardIssueNoPayment = -1
}
