/*
 * Creates a new SQLite database in the temp folder and saves a Drinks category with two items
 * through one context. It then reads the data back through a second context, so the items come
 * from the database rather than from tracked objects.
 */
using Microsoft.EntityFrameworkCore;
using POSData.Models;

var path = Path.Combine(Path.GetTempPath(), "posdata-example.db");
File.Delete(path);
var options = new DbContextOptionsBuilder<POSDbContext>().UseSqlite($"DataSource={path}").Options;

using (var db = new POSDbContext(options))
{
    db.Database.EnsureCreated();
    var drinks = new Category { CategoryId = "CAT1", StoreId = "S1", Name = "Drinks", Active = true };
    drinks.Items.Add(new Item { ItemId = "IT1", StoreId = "S1", ItemName = "Coffee", Defaultprice = 2.25m });
    drinks.Items.Add(new Item { ItemId = "IT2", StoreId = "S1", ItemName = "Orange juice", Defaultprice = 3.50m });
    db.Categories.Add(drinks);
    db.SaveChanges();
}

using (var db = new POSDbContext(options))
{
    // Include loads each category's items in the same query.
    foreach (var category in db.Categories.Include(c => c.Items))
    {
        Console.WriteLine($"Category {category.Name} ({category.CategoryId})");
        foreach (var item in category.Items.OrderBy(i => i.ItemName))
            Console.WriteLine($"  {item.ItemName,-14}{item.Defaultprice,8:0.00}");
    }
}
