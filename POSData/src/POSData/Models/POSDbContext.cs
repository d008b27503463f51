/*
 * Exposes the point-of-sale database to Entity Framework Core, with each DbSet property giving a
 * queryable, change-tracked table for one entity class. OnModelCreating configures primary keys
 * and nothing else. Every other mapping detail comes from EF Core conventions applied to the
 * entity classes: keys named Id or the class name plus Id, relationships inferred from navigation
 * properties, and nullability from property types. Changes made through the sets are written only
 * when SaveChanges, inherited from DbContext, is called.
 */
using Microsoft.EntityFrameworkCore;

namespace POSData.Models;

public partial class POSDbContext : DbContext
{
    /// <summary>
    /// Takes all configuration, such as the database provider and connection, from the supplied
    /// options. The generic options type ties them to this context, so options built for a
    /// different context class can't be passed in.
    /// </summary>
    public POSDbContext(DbContextOptions<POSDbContext> options)
        : base(options)
    {
    }

    /// <summary>
    /// By convention each table name defaults to the DbSet property name, for example Alerts here.
    /// The sets are virtual, so a derived class can override them.
    /// </summary>
    public virtual DbSet<Alert> Alerts { get; set; }

    public virtual DbSet<ArTransaction> ArTransactions { get; set; }

    public virtual DbSet<AssociatedItem> AssociatedItems { get; set; }

    public virtual DbSet<AuditLog> AuditLogs { get; set; }

    public virtual DbSet<Autonumbersetting> Autonumbersettings { get; set; }

    public virtual DbSet<Cashier> Cashiers { get; set; }

    public virtual DbSet<Category> Categories { get; set; }

    public virtual DbSet<Cctransactionlog> Cctransactionlogs { get; set; }

    public virtual DbSet<ConfirmacionFactura> ConfirmacionFacturas { get; set; }

    public virtual DbSet<Currency> Currencies { get; set; }

    public virtual DbSet<Customer> Customers { get; set; }

    public virtual DbSet<CustomerAddress> CustomerAddresses { get; set; }

    public virtual DbSet<Department> Departments { get; set; }

    public virtual DbSet<Discount> Discounts { get; set; }

    public virtual DbSet<DisplayImage> DisplayImages { get; set; }

    public virtual DbSet<EmailReport> EmailReports { get; set; }

    public virtual DbSet<Employee> Employees { get; set; }

    public virtual DbSet<EmployeePermission> EmployeePermissions { get; set; }

    public virtual DbSet<FacturaElectronica> FacturaElectronicas { get; set; }

    public virtual DbSet<Favorite> Favorites { get; set; }

    public virtual DbSet<Giftcard> Giftcards { get; set; }

    public virtual DbSet<Giftcardpayment> Giftcardpayments { get; set; }

    public virtual DbSet<IngredientUsage> IngredientUsages { get; set; }

    public virtual DbSet<InventoryIngredient> InventoryIngredients { get; set; }

    public virtual DbSet<Item> Items { get; set; }

    public virtual DbSet<ItemAutoPrice> ItemAutoPrices { get; set; }

    public virtual DbSet<ItemOptionXref> ItemOptionXrefs { get; set; }

    public virtual DbSet<LabelPrinter> LabelPrinters { get; set; }

    public virtual DbSet<Location> Locations { get; set; }

    public virtual DbSet<LoyaltyPlan> LoyaltyPlans { get; set; }

    public virtual DbSet<MenuOption> MenuOptions { get; set; }

    public virtual DbSet<Node> Nodes { get; set; }

    public virtual DbSet<NodeGroup> NodeGroups { get; set; }

    public virtual DbSet<Note> Notes { get; set; }

    public virtual DbSet<Opencashdrawerlog> Opencashdrawerlogs { get; set; }

    public virtual DbSet<OrderDetail> OrderDetails { get; set; }

    public virtual DbSet<OrderTbl> OrderTbls { get; set; }

    public virtual DbSet<OrderType> OrderTypes { get; set; }

    public virtual DbSet<Ordervoidlog> Ordervoidlogs { get; set; }

    public virtual DbSet<Payment> Payments { get; set; }

    public virtual DbSet<PaymentMethod> PaymentMethods { get; set; }

    public virtual DbSet<Payout> Payouts { get; set; }

    public virtual DbSet<Posclient> Posclients { get; set; }

    public virtual DbSet<Printer> Printers { get; set; }

    public virtual DbSet<Rating> Ratings { get; set; }

    public virtual DbSet<Refund> Refunds { get; set; }

    public virtual DbSet<Report> Reports { get; set; }

    public virtual DbSet<ReportGroup> ReportGroups { get; set; }

    public virtual DbSet<ReportParameter> ReportParameters { get; set; }

    public virtual DbSet<Resourcetranslation> Resourcetranslations { get; set; }

    public virtual DbSet<Securitylevel> Securitylevels { get; set; }

    public virtual DbSet<Setting> Settings { get; set; }

    public virtual DbSet<Station> Stations { get; set; }

    public virtual DbSet<StoreSetting> StoreSettings { get; set; }

    public virtual DbSet<Surcharge> Surcharges { get; set; }

    public virtual DbSet<Tax> Taxes { get; set; }

    public virtual DbSet<Term> Terms { get; set; }

    public virtual DbSet<Timecard> Timecards { get; set; }

    public virtual DbSet<Vendor> Vendors { get; set; }

    /// <summary>
    /// Only entities whose key property is named neither Id nor the class name followed by Id need
    /// a HasKey call, because EF Core finds those two names by itself. Without this call such an
    /// entity has no primary key, and building the model fails unless the entity is marked keyless.
    /// </summary>
    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
        modelBuilder.Entity<ArTransaction>(entity =>
        {
            entity.HasKey(e => e.TransId);
        });

        modelBuilder.Entity<AuditLog>(entity =>
        {
            entity.HasKey(e => e.LogId);
        });

        modelBuilder.Entity<Cctransactionlog>(entity =>
        {
            entity.HasKey(e => e.Logid);
        });

        modelBuilder.Entity<CustomerAddress>(entity =>
        {
            entity.HasKey(e => e.AddressId);
        });

        modelBuilder.Entity<Giftcardpayment>(entity =>
        {
            entity.HasKey(e => e.PaymentId);
        });

        modelBuilder.Entity<MenuOption>(entity =>
        {
            entity.HasKey(e => e.MenuOptionGuid);
        });

        modelBuilder.Entity<OrderTbl>(entity =>
        {
            entity.HasKey(e => e.OrderId);
        });

        modelBuilder.Entity<Payment>(entity =>
        {
            entity.HasKey(e => e.PaymentGuid);
        });

        modelBuilder.Entity<PaymentMethod>(entity =>
        {
            entity.HasKey(e => e.PaymentMethodGuid);
        });

        // ParameterId doesn't match ReportParameterId, so it must be named here. ReportId on the
        // same class is still found as the foreign key of the Report navigation, by the
        // navigation-name-plus-Id convention.
        modelBuilder.Entity<ReportParameter>(entity =>
        {
            entity.HasKey(e => e.ParameterId);
        });

        // Making StoreId the key allows at most one StoreSetting row per store id. Other entities
        // keep StoreId as a plain column with no relationship configured to this class.
        modelBuilder.Entity<StoreSetting>(entity =>
        {
            entity.HasKey(e => e.StoreId);
        });

        // Tax also has an int? property named TaxId, which matches the class-name-plus-Id
        // convention. This call makes TaxGuid the key instead and leaves TaxId an ordinary
        // nullable column; removing it would switch the key to TaxId.
        modelBuilder.Entity<Tax>(entity =>
        {
            entity.HasKey(e => e.TaxGuid);
        });
    }
}
