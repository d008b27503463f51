/*
 * Round-trips one order through POSDbContext on an in-memory SQLite database. A first context
 * creates the schema and saves an order with its customer, two detail lines and a payment linked
 * to a cashier log. A second context loads the order with Include and checks the navigations. The
 * shared open connection keeps the in-memory database alive between the two contexts.
 */
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using POSData.Models;

namespace POSData.Tests;

public class POSDbContextTests
{
    [Fact]
    public void StoresAnOrderAndReadsItBackThroughItsNavigations()
    {
        using var connection = new SqliteConnection("DataSource=:memory:");
        connection.Open();
        var options = new DbContextOptionsBuilder<POSDbContext>().UseSqlite(connection).Options;

        using (var db = new POSDbContext(options))
        {
            // EnsureCreated builds the schema from the model, since an in-memory database starts
            // empty.
            db.Database.EnsureCreated();
            var customer = new Customer
            {
                CustomerId = "C1", StoreId = "S1", Firstname = "Ana", Lastname = "Mora", Address = "Calle 1",
                City = "San Jose", CustomerState = "SJ", Postalcode = "10101", Phonenumber = "555-0101"
            };
            var order = new OrderTbl
            {
                OrderId = "O1", StoreId = "S1", OrderNumber = 1001, EmployeeId = "E1", Customer = customer,
                CustomerName = "Ana Mora", CustomerDocNumber = "", Notes = "", CurrencyCode = "CRC",
                CodigoActividadReceptor = "", Amount = 7.50m, OrderStatus = 2
            };
            order.OrderDetails.Add(new OrderDetail { OrderDetailId = "D1", StoreId = "S1", ItemId = "I1", ItemName = "Coffee", Quantity = 2, Itemprice = 2.25m });
            order.OrderDetails.Add(new OrderDetail { OrderDetailId = "D2", StoreId = "S1", ItemId = "I2", ItemName = "Muffin", Quantity = 1, Itemprice = 3.00m });
            order.Payments.Add(new Payment
            {
                PaymentGuid = "P1", EmployeeGuid = "E1", Employee = "Luis", StoreId = "S1", PaymentMethod = 1,
                AmountTendered = 10m, AmountPaid = 7.50m, ControlNum = "", Cashierlog = new Cashier { Id = "K1", StoreId = "S1" }
            });
            // Adding the order alone also inserts the customer, details, payment and cashier
            // reached through its navigations.
            db.OrderTbls.Add(order);
            db.SaveChanges();
        }

        using (var db = new POSDbContext(options))
        {
            // A new context has no tracked entities, so the navigations are filled only by these
            // Include calls.
            var order = db.OrderTbls.Include(o => o.Customer).Include(o => o.OrderDetails).Include(o => o.Payments).Single();
            Assert.Equal(1001, order.OrderNumber);
            Assert.Equal("Ana", order.Customer.Firstname);
            Assert.Equal(["Coffee", "Muffin"], order.OrderDetails.OrderBy(d => d.OrderDetailId).Select(d => d.ItemName));
            // Line totals: 2 × 2.25 + 1 × 3.00 = 7.50, matching the order amount.
            Assert.Equal(7.50m, order.OrderDetails.Sum(d => d.Quantity * d.Itemprice));
            var payment = Assert.Single(order.Payments);
            // CashierlogId comes from the Cashier attached through the navigation when saving.
            Assert.Equal((1, 7.50m, "K1"), (payment.PaymentMethod, payment.AmountPaid, payment.CashierlogId));
        }
    }
}
