/*
 * Holds one customer of a store: names, contact and address strings, account and credit figures,
 * tax and loyalty settings, identity documents, and links to addresses, orders and an optional
 * loyalty plan. Firstname, Lastname, Address, City, CustomerState, Postalcode and Phonenumber are
 * required strings that start as null until set. Spending, balance and limit figures are nullable
 * decimals, so null stays distinct from a zero balance.
 */
using System;
using System.Collections.Generic;

namespace POSData.Models;

public partial class Customer
{
    public string CustomerId { get; set; } = null!;

    public string StoreId { get; set; } = null!;

    public string Firstname { get; set; } = null!;

    public string Lastname { get; set; } = null!;

    public string? Company { get; set; }

    public string Address { get; set; } = null!;

    public string City { get; set; } = null!;

    public string CustomerState { get; set; } = null!;

    public string Postalcode { get; set; } = null!;

    public string Phonenumber { get; set; } = null!;

    public string? Phonenumber2 { get; set; }

    public string? County { get; set; }

    public string? Notes { get; set; }

    public DateTime? CreatedDate { get; set; }

    public DateTime? MemberExpDate { get; set; }

    /// <summary>
    /// DeliveryCharge is nullable, but DeliveryComp further down is not and starts at zero.
    /// </summary>
    public decimal? DeliveryCharge { get; set; }

    public string? Email { get; set; }

    public decimal? DiscountPercent { get; set; }

    public bool ChargeAtCost { get; set; }

    public string? Accountnumber { get; set; }

    public decimal? Totalspend { get; set; }

    public decimal? Totalcount { get; set; }

    public DateTime? Lastorderdate { get; set; }

    public decimal? Lastorderamount { get; set; }

    /// <summary>
    /// AcctBalance, AcctCreditLimit and MaxChargeAmount are independent values; no limit check
    /// happens in this type.
    /// </summary>
    public decimal? AcctBalance { get; set; }

    public decimal? AcctCreditLimit { get; set; }

    public decimal? MaxChargeAmount { get; set; }

    public bool AllowPurchaseOnAccount { get; set; }

    public string? CustomerNumber { get; set; }

    public decimal DeliveryComp { get; set; }

    public DateTime? Birthdate { get; set; }

    public string? DriversLicense { get; set; }

    public DateTime? DriversLicExp { get; set; }

    public string? TaxId { get; set; }

    public bool TaxExempt { get; set; }

    public string? TaxRateAreaId { get; set; }

    public bool PrintNotes { get; set; }

    /// <summary>
    /// LoyaltyPlanId pairs with the optional LoyaltyPlan navigation at the end of the class.
    /// </summary>
    public string? LoyaltyPlanId { get; set; }

    public decimal? BonusPoints { get; set; }

    public string? BillToName { get; set; }

    public string? Terms { get; set; }

    /// <summary>
    /// AccountType and DocumentType are shorts with no meanings defined here; both start at zero.
    /// </summary>
    public short AccountType { get; set; }

    public string? DocumentNumber { get; set; }

    public short DocumentType { get; set; }

    public bool Active { get; set; }

    public string? CodigoActividadReceptor { get; set; }

    /// <summary>
    /// Both collections start empty on a new instance, so callers can add without a null check.
    /// </summary>
    public virtual ICollection<CustomerAddress> CustomerAddresses { get; set; } = new List<CustomerAddress>();

    public virtual ICollection<OrderTbl> OrderTbls { get; set; } = new List<OrderTbl>();

    public virtual LoyaltyPlan? LoyaltyPlan { get; set; }
}
