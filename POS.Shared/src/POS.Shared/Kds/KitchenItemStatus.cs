/*
 * States of a kitchen item: active, voided, or replaced.
 */
namespace POS.Shared.Kds
{
    public enum KitchenItemStatus
    {
        Active,
        Voided,
        Replaced
    }
}
