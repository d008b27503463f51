/*
 * Integer codes for order types and order-detail statuses; OrderType exposes two enum values as
 * int constants.
 */
namespace POSBusiness.Operation;

public enum OrderTypeEnum
{
    Delivery = 3,
    BarTab = 6,
    BarLayaway = 70,
    F1_Lost_Sale = 99,
    F1_Layaway = 100,
    DirectOrder = 110
}

public static class OrderType
{
    /// <summary>
    /// Constants allow these values in switch cases and attribute arguments, where cast expressions
    /// of enums are less convenient.
    /// </summary>
    public const int Delivery = (int)OrderTypeEnum.Delivery;
    public const int DirectOrder = (int)OrderTypeEnum.DirectOrder;
}

public static class OrderDetailStatus
{
    public const int Normal = 1;
    public const int Void = 2;
}
