/*
 * Entity Framework Core context for the SQLite backend. Each instance is given a connection
 * string, which it passes to the SQLite provider when options are configured. It maps every entity
 * class to a table of the same name. Link entities that join two records get composite keys made
 * from both ids, so the same pair cannot be stored twice. DbSet properties expose each table for
 * queries and changes.
 */
using Microsoft.EntityFrameworkCore;

using ElneTro.Data.DAO;


namespace ElneTro.Data.Database.SQLite
{
	public class DatabaseContext : DbContext
	{
		/// <summary>
		/// Kept until OnConfiguring runs, because the parameterless base constructor receives no
		/// options.
		/// </summary>
		readonly string _connectionString;

		public DatabaseContext(string connectionString) : base()
		{
			_connectionString = connectionString;
		}
		/// <summary>
		/// EF Core calls this when the context is first used; without it the context has no
		/// provider and any query throws.
		/// </summary>
		protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
		{
			optionsBuilder.UseLazyLoadingProxies().UseSqlite(_connectionString);
		}
		protected override void OnModelCreating(ModelBuilder builder)
		{
			// Table names are fixed here, so renaming a DbSet property does not rename its table.
			builder.Entity<Allergen>().ToTable("Allergen");
			builder.Entity<Cart>().ToTable("Cart");
			builder.Entity<Category>().ToTable("Category");
			builder.Entity<Custom>().ToTable("Custom");
			builder.Entity<CustomValue>().ToTable("CustomValue");
			builder.Entity<DatabaseHistory>().ToTable("DatabaseHistory");
			builder.Entity<Lang>().ToTable("Lang");
			builder.Entity<License>().ToTable("License");
			builder.Entity<Lock>().ToTable("Lock");
			builder.Entity<Params>().ToTable("Params");
			builder.Entity<Product>().ToTable("Product");

			builder.Entity<CustomProduct>().ToTable("CustomProduct");
			builder.Entity<LinkedProduct>().ToTable("LinkedProduct");
			builder.Entity<Menu>().ToTable("Menu");
			builder.Entity<MenuProduct>().ToTable("MenuProduct");
			builder.Entity<ProductAllergen>().ToTable("ProductAllergen");
			builder.Entity<ProductCategory>().ToTable("ProductCategory");
			builder.Entity<ReplacementProduct>().ToTable("ReplacementProduct");
			builder.Entity<SuggestionProduct>().ToTable("SuggestionProduct");
			builder.Entity<DatabaseVersion>().ToTable("DatabaseVersion");
			builder.Entity<GroupedProduct>().ToTable("GroupedProduct");


			// Link tables have no single id, so each key is the pair of ids. For example, a
			// MenuProduct row with MenuId 3 and ProductId 7 can exist only once, and a second row
			// with the same pair conflicts.
			builder.Entity<CustomProduct>().HasKey(k => new { k.Custom_Id, k.Product_Id });
			builder.Entity<LinkedProduct>().HasKey(k => new { k.ProductId, k.LinkedId });
			builder.Entity<MenuProduct>().HasKey(k => new { k.MenuId, k.ProductId });
			builder.Entity<ProductCategory>().HasKey(k => new { k.ProductId, k.CategoryId });
			builder.Entity<ReplacementProduct>().HasKey(k => new { k.ProductId, k.ReplacementId });
			builder.Entity<SuggestionProduct>().HasKey(k => new { k.ProductId, k.SuggestionId });
			builder.Entity<ProductAllergen>().HasKey(k => new { k.Product_Id, k.Allergen_Id });
			builder.Entity<GroupedProduct>().HasKey(k => new { k.ProductId, k.GroupedProductId });
			base.OnModelCreating(builder);
		}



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
