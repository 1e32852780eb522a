/*
 * Defines the Entity Framework context. The DbConfigurationType attribute ties it to
 * DatabaseConfiguration, and the constructor opens the database named in
 * LocalConfig.Instance.DbName. OnModelCreating adds the mapping rules that conventions and the
 * annotations on the DAO classes do not supply. Entity Framework caches the built model per
 * context type, so changing these rules changes the schema it expects.
 */
namespace ElneTro.Data.Configuration
{
    using System.Data.Entity;

    using ElneTro.Common;
    using ElneTro.Data.DAO;

    [DbConfigurationType(typeof(DatabaseConfiguration))]
    public class DatabaseEntities : DbContext
    {
        /// <summary>
        /// DbName is read each time a context is constructed and is passed to the base constructor
        /// as a name or connection string.
        /// </summary>
        public DatabaseEntities() : base(LocalConfig.Instance.DbName) { }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Without pluralizing, each table takes the entity class name, for example Product
            // rather than Products. The Ticket set therefore maps to a Cart table.
            modelBuilder.Conventions.Remove<System.Data.Entity.ModelConfiguration.Conventions.PluralizingTableNameConvention>();

            modelBuilder.Entity<MenuProduct>()
                .HasKey(k => new { k.ProductId, k.MenuId });

            // Deleting a Product does not cascade to the MenuProduct rows that require it. Those
            // rows must be removed first, or the database rejects the delete.
            modelBuilder.Entity<MenuProduct>()
                .HasRequired(l => l.Product)
                .WithMany()
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<ProductCategory>()
                .HasKey(k => new { k.ProductId, k.CategoryId });

            // Stored as decimal(18,6) instead of the default decimal(18,2). A rate such as 0.055
            // therefore keeps its digits rather than being rounded to two places.
            modelBuilder.Entity<Product>()
                .Property(p => p.TaxRate)
                .HasPrecision(18, 6);

            modelBuilder.Entity<Product>()
                .Property(p => p.TakeAwayTaxRate)
                .HasPrecision(18, 6);

            modelBuilder.Entity<ReplacementProduct>()
                .HasKey(k => new { k.ProductId, k.ReplacementId });

            modelBuilder.Entity<SuggestionProduct>()
                .HasKey(k => new { k.ProductId, k.SuggestionId });

            modelBuilder.Entity<LinkedProduct>()
                .HasKey(k => new { k.ProductId, k.LinkedId });

            modelBuilder.Entity<GroupedProduct>()
                .HasKey(k => new { k.ProductId, k.GroupedProductId });
        }

        public virtual DbSet<Category> Category { get; set; }

        public virtual DbSet<License> License { get; set; }

        public virtual DbSet<Menu> Menu { get; set; }

        public virtual DbSet<MenuProduct> MenuProduct { get; set; }

        public virtual DbSet<Params> Params { get; set; }

        public virtual DbSet<Product> Product { get; set; }

        public virtual DbSet<Lang> Lang { get; set; }

        public virtual DbSet<ProductCategory> ProductCategory { get; set; }

        public virtual DbSet<Custom> Custom { get; set; }

        public virtual DbSet<CustomValue> CustomValue { get; set; }

        public virtual DbSet<Allergen> Allergen { get; set; }

        public virtual DbSet<Cart> Ticket { get; set; }

        public virtual DbSet<ReplacementProduct> ReplacementProduct { get; set; }

        public virtual DbSet<SuggestionProduct> SuggestionProduct { get; set; }

        public virtual DbSet<LinkedProduct> LinkedProduct { get; set; }

        public virtual DbSet<DatabaseHistory> DatabaseHistory { get; set; }

        public virtual DbSet<Lock> Lock { get; set; }

        public virtual DbSet<GroupedProduct> GroupedProduct { get; set; }
    }
}
