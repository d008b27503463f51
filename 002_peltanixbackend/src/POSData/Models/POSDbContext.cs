using Microsoft.EntityFrameworkCore;

namespace POSData.Models;

public partial class POSDbContext : DbContext
{
}
