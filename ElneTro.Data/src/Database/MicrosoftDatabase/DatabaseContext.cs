/*
 * Configures Entity Framework Core for SQL Server. The constructor keeps a connection string,
 * OnConfiguring hands it to the provider with lazy-loading proxies, and OnModelCreating sets
 * composite keys for the link tables, decimal precision for tax rates and one delete rule for
 * Product. The DbSet properties expose each mapped table to queries built on this context.
 */
using Microsoft.EntityFrameworkCore;
using ElneTro.Data.DAO;

namespace ElneTro.Data.Database.MicrosoftDatabase
{
    public class DatabaseContext : DbContext
    {
        /// <summary>
        /// Set once in the constructor and read only in OnConfiguring, which EF Core calls when the
        /// context is first used.
        /// </summary>
        private readonly string _connectionString;

        public DatabaseContext(string connectionString) {
            _connectionString = connectionString;
        }

        /// <summary>
        /// Lazy-loading proxies load a navigation property from the database the first time it is
        /// read. This needs the context to still be alive at that moment and the navigation
        /// properties on the entities to be virtual.
        /// </summary>
        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder) {
            optionsBuilder.UseLazyLoadingProxies().UseSqlServer(_connectionString);
        }

        protected override void OnModelCreating(ModelBuilder builder) {
            // Each link table gets a composite primary key of its two ids, so a pair such as
            // product 3 linked to product 7 can appear only once. The order of members in the
            // anonymous type sets the key column order.
            builder.Entity<LinkedProduct>().HasKey(k => new { ProductId = k.ProductId, LinkedId = k.LinkedId });
            builder.Entity<MenuProduct>().HasKey(k => new { MenuId = k.MenuId, ProductId = k.ProductId });
            builder.Entity<ProductCategory>().HasKey(k => new { ProductId = k.ProductId, CategoryId = k.CategoryId });
            builder.Entity<ReplacementProduct>().HasKey(k => new { ProductId = k.ProductId, ReplacementId = k.ReplacementId });
            builder.Entity<SuggestionProduct>().HasKey(k => new { ProductId = k.ProductId, SuggestionId = k.SuggestionId });
            builder.Entity<ProductAllergen>().HasKey(k => new {Product_Id = k.Product_Id, Allergen_Id = k.Allergen_Id});
            builder.Entity<CustomProduct>().HasKey(k => new {Product_Id = k.Product_Id, Custom_Id = k.Custom_Id}); 
            builder.Entity<GroupedProduct>().HasKey(k => new {ProductId = k.ProductId, GroupedProductId = k.GroupedProductId}); 
            // Tax rates such as 0.055 keep six decimals, and MenuProduct rows already go with their
            // Menu, so SQL Server gets no second cascade path from Product.
            builder.Entity<Product>().Property(p => p.TaxRate).HasPrecision(18, 6);
            builder.Entity<Product>().Property(p => p.TakeAwayTaxRate).HasPrecision(18, 6);
            builder.Entity<MenuProduct>().HasOne(mp => mp.Product).WithMany(p => p.MenuProductList).OnDelete(DeleteBehavior.NoAction);

            base.OnModelCreating(builder);
        }

        /// <summary>
        /// Each property names a mapped entity set; EF Core assigns these when the context is
        /// constructed.
        /// </summary>
        public DbSet<DatabaseVersion> DatabaseVersion { get; set; }
        public DbSet<Category> Category { get; set; }
        public DbSet<License> License { get; set; }
        public DbSet<Menu> Menu { get; set; }
        public DbSet<MenuProduct> MenuProduct { get; set; }
        public DbSet<Params> Params { get; set; }
        public DbSet<Product> Product { get; set; }
        public DbSet<Lang> Lang { get; set; }
        public DbSet<ProductCategory> ProductCategory { get; set; }
        public DbSet<Custom> Custom { get; set; }
        public DbSet<CustomValue> CustomValue { get; set; }
        public DbSet<Allergen> Allergen { get; set; }
        public DbSet<Cart> Cart { get; set; }
        public DbSet<ReplacementProduct> ReplacementProduct { get; set; }
        public DbSet<SuggestionProduct> SuggestionProduct { get; set; }
        public DbSet<LinkedProduct> LinkedProduct { get; set; }
        public DbSet<DatabaseHistory> DatabaseHistory { get; set; }
        public DbSet<Lock> Lock { get; set; }
        public DbSet<ProductAllergen> ProductAllergen { get; set; }
        public DbSet<CustomProduct> CustomProduct { get; set; }
        public DbSet<GroupedProduct> GroupedProduct { get; set; }
    }
}
