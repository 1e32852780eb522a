/*
 * Exercises the catalogue services (ServiceCategory, ServiceProduct, ServiceMenu and
 * ServiceCustom) against a fresh kiosk database, SQLite by default and HFSQL where hfsql is set.
 * Each test writes through the services and reads back through them or through database.Db. The
 * last two tests build Repository.Instance from the demo data and check the tree the kiosk screens
 * use. Those two tests must dispose the repository, because Instance keeps its cache between
 * calls.
 */
using ElneTro.Data;
using ElneTro.UI.Service;
using ElneTro.UI.ViewModel;
using Newtonsoft.Json;

namespace ElneTro.Tests;

/// <summary>
/// The catalogue as the management pages keep it (categories, products, menu steps, options) and
/// as the kiosk screens read it (Repository).
/// </summary>
[Collection("Database")]
public class CatalogueTests
{
	/// <summary>
	/// Every product starts active (Data.State 1) at 4.50, with on-site and takeaway rates of 10 %
	/// and 5.5 %.
	/// </summary>
	private static Product NewProduct(string reference, params Category[] categoryList) => new Product
	{
		Reference = reference,
		Name = "Product " + reference,
		Price = 4.5m,
		Tax = new Tax { Rate = 0.1 },
		TakeAwayTax = new Tax { Rate = 0.055 },
		Data = new ProductData { State = 1 },
		CategoryList = categoryList.ToList()
	};

	[Fact]
	public void CategoriesAndProductsAreAdministered()
	{
		using var database = new KioskDatabase();
		var categories = new ServiceCategory();
		var products = new ServiceProduct();

		Category parent = categories.Add(new Category { Name = "Boissons", State = 1, Reference = "C1" });
		Category child = categories.Add(new Category { Name = "Sodas", State = 1, Reference = "C2", CategoryParent = parent });
		Assert.Equal(parent.Id, categories.Get(child.Id).CategoryParent.Id);
		child.Name = "Sodas frais";
		categories.Update(child);
		Assert.Equal("Sodas frais", categories.Get(child.Id).Name);
		// SwitchState returns the new state, and Get lists only active categories, so the
		// switched-off child drops out of the list.
		Assert.Equal(0, categories.SwitchState(child.Id));
		Assert.Equal(new[] { "Boissons" }, categories.Get().Select(c => c.Name));

		// A category is given by its Id or by its Reference.
		Product product = NewProduct("P1", new Category { Id = parent.Id }, new Category { Reference = "C2" });
		product.CategoryDefault = child.Id;
		// Add resolves the Id-only category and the Reference-only category to the two stored
		// categories.
		product = products.Add(product);
		Product read = products.Get(product.Id);
		Assert.Equal(new[] { parent.Id, child.Id }, read.CategoryList.Select(c => c.Id).Order());
		Assert.Equal((0.1, 0.055), (read.Tax.Rate, read.TakeAwayTax.Rate));

		read.Name = "Cola";
		// The category list given to Update replaces the stored one, and CategoryDefault stays the
		// child.
		read.CategoryList = new List<Category> { new Category { Id = child.Id } };
		products.Update(read);
		read = products.Get(product.Id);
		Assert.Equal(("Cola", child.Id), (read.Name, read.CategoryDefault));
		Assert.Equal(new[] { child.Id }, read.CategoryList.Select(c => c.Id));
		Assert.Equal(0, products.SwitchState(product.Id));
		// The product's state lives in Data.State, which SwitchState turns from 1 to 0.
		Assert.Equal(0, products.Get(product.Id).Data.State);

		products.Delete(product.Id);
		// Both categories go in one call taking a list of ids.
		categories.Delete(new List<int> { child.Id, parent.Id });
		// After Delete, the data layer returns null for the product's id rather than an inactive
		// row.
		Assert.Null(database.Db.Product.Get(product.Id));
		Assert.Empty(categories.GetAll());
	}

	/// <summary>
	/// An update that finds its product by reference (an import knows no id) keeps that
	/// product's options.
	/// </summary>
	[Fact]
	public void AProductUpdatedByItsReferenceKeepsItsOptions()
	{
		using var database = new KioskDatabase();
		var products = new ServiceProduct();
		Product water = NewProduct("P2");
		water.CustomList = new List<Custom> { new ServiceCustom().Add(new Custom { Name = "Glace", Type = 1 }) };
		int id = products.Add(water).Id;
		products.AddCustomProduct(water);

		// The product sent here has no Id and an empty option list, yet the stored option link is
		// still there afterwards.
		products.Update(NewProduct("P2"));

		Assert.Single(database.Db.Product.GetCustomProductList(id));
	}

	[Fact]
	public void AllergensAreListedWithTheirColours()
	{
		using var database = new KioskDatabase();
		// The allergen list is read from the database with each allergen's display colour.
		Assert.Contains(("Arachides", "#8f624a"), new ServiceProduct().GetAllergenList().Select(a => (a.Name, a.Color)));
	}

	[Fact]
	public void ANewProductOnHfsqlIsLinkedToItsCategory()
	{
		using var database = new KioskDatabase(hfsql: true);
		Category drinks = new ServiceCategory().Add(new Category { Name = "Boissons", State = 1 });
		var products = new ServiceProduct();

		Product product = products.Add(NewProduct("P1", drinks));

		// The link is checked in the product-category table itself, not through
		// ServiceProduct.Get.
		Assert.Equal(new[] { drinks.Id }, database.Db.Product.GetProductCategoryList(product.Id).Select(pc => pc.CategoryId));
	}

	[Fact]
	public void TheProductFormAndItsListsWorkOnHfsql()
	{
		using var database = new KioskDatabase(hfsql: true);
		Category drinks = new ServiceCategory().Add(new Category { Name = "Boissons", State = 1 });
		var products = new ServiceProduct();
		Product cola = products.Add(NewProduct("P1"));
		Product water = NewProduct("P2");
		water.CustomList = new List<Custom> { new ServiceCustom().Add(new Custom { Name = "Glace", Type = 1 }) };
		products.AddCustomProduct(products.Add(water));

		// The form saves what it shows: no category ticked, then one.
		products.Update(products.Get(cola.Id));
		Product read = products.Get(cola.Id);
		read.CategoryList = new List<Category> { new Category { Id = drinks.Id } };
		products.Update(read);
		Assert.Equal(new[] { "Boissons" }, products.Get(cola.Id).CategoryList.Select(c => c.Name));
		// Category 0 with order 1 lists every product by name, P1 before P2.
		Assert.Equal(new[] { "P1", "P2" }, products.GetAllByCategory(0, 1, "").Select(p => p.Reference));

		products.AddReplacement(cola.Id, new List<int> { water.Id });
		products.AddSuggestion(cola.Id, new List<int> { water.Id });
		// A replacement comes back with its own options, here water's "Glace".
		Assert.Equal(("Product P2", "Glace"), products.GetReplacementList(cola.Id).Select(p => (p.Name, p.CustomList.Single().Name)).Single());
		Assert.Equal(new[] { water.Id }, products.GetSuggestionList(cola.Id).Select(p => p.Id));
		// A deleted product leaves the other's lists.
		products.Delete(water.Id);
		Assert.Empty(products.GetReplacementList(cola.Id));
		Assert.Empty(products.GetSuggestionList(cola.Id));
	}

	[Fact]
	public void SuggestionsOfIdsAbove32767AreReadOnHfsql()
	{
		using var database = new KioskDatabase(hfsql: true);
		// Both ids are above 32767, the largest signed 16-bit value, so reading them back must not
		// cut them down.
		database.Db.Product.CreateSuggestionProduct(new ElneTro.Data.DAO.SuggestionProduct { ProductId = 40000, SuggestionId = 40001 });

		Assert.Equal(new[] { 40001 }, database.Db.Repository.GetSuggestionId(40000));
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void ADeletedCategoryLeavesItsChildrenAtTheTop(bool hfsql)
	{
		using var database = new KioskDatabase(hfsql: hfsql);
		var categories = new ServiceCategory();
		Category parent = categories.Add(new Category { Name = "Boissons", State = 1 });
		categories.Add(new Category { Name = "Sodas", State = 1, CategoryParent = parent });

		// As after a restart: a data manager that has not read the categories.
		DataManagerFactory.Create(hfsql ? "hfsql" : "sqlite", database.Db.ConnectionString, "1.0.0");
		categories.Delete(parent.Id);

		// The child survives its parent and becomes a root in GetTree.
		Assert.Equal(new[] { "Sodas" }, categories.GetTree().Select(c => c.Name));
	}

	[Fact]
	public void TheListsFilterSortAndSwitchInBulk()
	{
		using var database = new KioskDatabase();
		var categories = new ServiceCategory();
		var products = new ServiceProduct();
		Category drinks = categories.Add(new Category { Name = "Boissons", State = 1 });
		Category desserts = categories.Add(new Category { Name = "Desserts", State = 1 });
		Product cola = NewProduct("P1", drinks);
		cola.Name = "Cola";
		Product water = NewProduct("P2", drinks);
		water.Name = "Eau";
		water.Price = 2m;
		Product menu = NewProduct("M1", drinks);
		menu.Name = "Menu boisson";
		menu.IsMenu = true;
		menu.Price = 6m;
		// Adding water, the menu and the cola in that order keeps insertion order apart from the
		// name order checked below.
		foreach (Product p in new[] { water, menu, cola })
		{
			products.Add(p);
		}

		// Category 0 is every category; order 1 is by name, 2 and 3 by price.
		Assert.Equal(new[] { "Cola", "Eau", "Menu boisson" }, products.GetAllByCategory(0, 1, "").Select(p => p.Name));
		// By price ascending, water (2) comes before cola (4.5) and the menu (6); order 3 reverses
		// this.
		Assert.Equal(new[] { "Eau", "Cola", "Menu boisson" }, products.GetAllByCategory(drinks.Id, 2, null).Select(p => p.Name));
		Assert.Equal(new[] { "Menu boisson", "Cola", "Eau" }, products.GetAllByCategory(drinks.Id, 3, null).Select(p => p.Name));
		// The search text matches the product name, here Eau, and null and empty searches both
		// list everything.
		Assert.Equal(new[] { "P2" }, products.GetAllByCategory(drinks.Id, 0, "Ea").Select(p => p.Reference));
		Assert.Empty(products.GetAllByCategory(desserts.Id, 0, ""));
		// The menu steps offer every product but menus.
		Assert.Equal(new[] { "Cola", "Eau" }, products.GetWithoutMenu().Select(p => p.Name));
		Assert.Equal(new[] { "Cola", "Eau" }, products.GetByCategoryWithoutMenu(drinks.Id).Select(p => p.Name));

		// UpdateState sets one state for a list of ids.
		products.UpdateState(new List<int> { cola.Id, water.Id }, 0);
		Assert.Equal(new[] { "Menu boisson" }, products.Get().Select(p => p.Name));
		categories.UpdateState(new List<int> { drinks.Id }, 0);
		Assert.Equal(new[] { "Desserts" }, categories.Get().Select(c => c.Name));
		Assert.Equal(new[] { "Desserts" }, categories.GetAllBySearch("ess").Select(c => c.Name));
		// The search lists inactive categories too, while Get lists only active ones: 2 against 1.
		Assert.Equal(2, categories.GetAllBySearch("").Count);
	}

	[Fact]
	public void ReplacementsAndSuggestionsAreAdministered()
	{
		using var database = new KioskDatabase();
		var products = new ServiceProduct();
		Product burger = products.Add(NewProduct("P1"));
		Product wrap = products.Add(NewProduct("P2"));
		Product salad = products.Add(NewProduct("P3"));

		// A pair sent again is not stored twice.
		products.AddReplacement(burger.Id, new List<int> { wrap.Id, salad.Id });
		// Sending wrap again leaves a single row for the pair, so the list below has two distinct
		// ids.
		products.AddReplacement(burger.Id, new List<int> { wrap.Id });
		products.AddSuggestion(burger.Id, new List<int> { salad.Id });
		Assert.Equal(new[] { wrap.Id, salad.Id }, products.GetReplacementList(burger.Id).Select(p => p.Id).Order());
		Assert.Equal(new[] { salad.Id }, products.GetSuggestionList(burger.Id).Select(p => p.Id));
		// Adding replacements or suggestions sets HasReplacement and HasSuggestion on the product
		// row.
		Assert.Equal((true, true), (database.Db.Product.Get(burger.Id).HasReplacement, database.Db.Product.Get(burger.Id).HasSuggestion));

		// The flags go once the last one is deleted.
		products.DeleteReplacement(burger.Id, wrap.Id);
		// Deleting one of two replacements leaves the flag set.
		Assert.True(database.Db.Product.Get(burger.Id).HasReplacement);
		products.DeleteReplacement(burger.Id, salad.Id);
		products.DeleteSuggestion(burger.Id, salad.Id);
		Assert.Empty(products.GetReplacementList(burger.Id));
		Assert.Equal((false, false), (database.Db.Product.Get(burger.Id).HasReplacement, database.Db.Product.Get(burger.Id).HasSuggestion));
	}

	[Fact]
	public void MenuStepsAreAdministered()
	{
		using var database = new KioskDatabase();
		var products = new ServiceProduct();
		var menus = new ServiceMenu();
		Product menuProduct = products.Add(NewProduct("M1"));
		Product cola = products.Add(NewProduct("P1"));
		Product water = products.Add(NewProduct("P2"));

		Menu step = menus.Add(new Menu { Title = "Boisson", Product = menuProduct, MaxQuantity = 1 });
		// The step's conditions and filter come with the catalogue's import.
		var row = database.Db.Menu.Get(step.Id);
		row.JsonCondition = "[{\"Menu\":1,\"Type\":\"stepQuantity\",\"Value\":\"1\"}]";
		row.Filter = 1;
		// The condition and filter are written on the row directly, because Menu has no Add for
		// them here.
		database.Db.Menu.Update(row);
		cola.PriceExtra = 0.5m;
		// Each product's PriceExtra is stored on its step line, so cola gets 0.5 and water 0.
		menus.AddProduct(step.Id, new List<Product> { cola, water });
		step.Title = "Votre boisson";
		step.Position = 2;
		menus.Update(step);

		Menu read = Assert.Single(menus.Get(menuProduct.Id));
		// Position, MaxQuantity and the Filter written on the row all survive ServiceMenu.Update.
		Assert.Equal(("Votre boisson", 2, 1, 1), (read.Title, read.Position, read.MaxQuantity, read.Filter));
		// MenuCondition holds the stored JSON text, which deserializes back to the condition list.
		Assert.Equal("stepQuantity", JsonConvert.DeserializeObject<List<MenuCondition>>(read.MenuCondition).Single().Type);
		Assert.Equal(new[] { ("Product P1", 0.5m), ("Product P2", 0m) }, read.ProductList.Select(p => (p.Name, p.PriceExtra)));

		// Sending a product again updates its line.
		cola.PriceExtra = 1m;
		menus.AddProduct(step.Id, new List<Product> { cola });
		// Deleting water from the step leaves only cola, now at 1.
		menus.DeleteProduct(step.Id, water.Id);
		Assert.Equal(new[] { ("Product P1", 1m) }, menus.Get(menuProduct.Id).Single().ProductList.Select(p => (p.Name, p.PriceExtra)));

		menus.Delete(step.Id);
		Assert.Empty(menus.Get(menuProduct.Id));
		// Deleting a step that no longer exists throws a plain Exception whose message is
		// MENU_NOT_FOUND.
		Assert.Equal("MENU_NOT_FOUND", Assert.Throws<Exception>(() => menus.Delete(step.Id)).Message);
	}

	[Fact]
	public void AMenuStepAddedOnThePageIsListed()
	{
		using var database = new KioskDatabase();
		Product menuProduct = new ServiceProduct().Add(NewProduct("M1"));

		// As the menu page adds a step: stored, then the product's steps listed again.
		new ServiceMenu().Add(new Menu { Title = "Boisson", Product = menuProduct, ProductList = new List<Product>() });
		Menu step = Assert.Single(new ServiceMenu().Get(menuProduct.Id));

		// The new step reads back with no products, not a null list.
		Assert.Equal(("Boisson", 0), (step.Title, step.ProductList.Count));
	}

	[Fact]
	public void OptionsAndTheirValuesAreAdministered()
	{
		using var database = new KioskDatabase();
		var service = new ServiceCustom();

		Custom custom = service.Add(new Custom { Name = "Sauce", IsRequired = true, Type = 1 });
		// Ketchup is added without a price extra, and Mayonnaise with 0.3.
		service.AddCustomValue(custom.Id, "Ketchup", "");
		service.AddCustomValue(custom.Id, "Mayonnaise", "", 0.3m);
		// The same name again is an update.
		service.AddCustomValue(custom.Id, "Ketchup", "Tomate", 0.2m);
		custom.Name = "Sauces";
		service.Update(custom);

		Custom read = Assert.Single(service.Get());
		Assert.Equal(("Sauces", true, 1), (read.Name, read.IsRequired, read.Type));
		// Ketchup's value was updated in place to 0.2, so the option still has two values.
		Assert.Equal(new[] { ("Ketchup", 0.2m), ("Mayonnaise", 0.3m) }, read.CustomValueList.Select(v => (v.Name, v.PriceExtra.Value)).OrderBy(v => v.Name));

		// A value is deleted by the option's id and the value's id.
		service.DeleteCustomValue(custom.Id, read.CustomValueList.Single(v => v.Name == "Ketchup").Id);
		Assert.Equal(new[] { "Mayonnaise" }, service.Get().Single().CustomValueList.Select(v => v.Name));
		service.Delete(custom.Id);
		Assert.Empty(service.Get());
	}

	[Fact]
	public void RepositoryBuildsTheActiveCatalogueTree()
	{
		using var database = new KioskDatabase(demo: true);
		var products = new ServiceProduct();
		// A demo product given a replacement in the install's session, and the menu's fries come once
		// by default (its step 2).
		int salad = database.Db.Product.Get("201").Id;
		products.AddReplacement(salad, new List<int> { database.Db.Product.Get("303").Id });
		new ServiceMenu().AddProduct(2, new List<Product> { new Product { Id = database.Db.Product.Get("601").Id, MenuDefaultQuantity = 1 } });
		Repository repository = Repository.Instance;
		try
		{
			// GetCategoryFull(null) returns the 6 categories of the demo data.
			Assert.Equal(6, repository.GetCategoryFull(null).Count);
			Category drinks = repository.CategoryList.Single(c => c.Name == "Boissons");
			Assert.Equal(new[] { "Coca Cola", "Oasis", "Perrier" }, repository.GetProductFull(drinks).Select(p => p.Name).Order());
			// A category without children has a null child list, not an empty one.
			Assert.Null(drinks.CategoryChildList);

			Product menu = repository.GetProduct("101");
			Assert.Equal(new[] { "Choisissez votre burger", "Choisissez votre accompagnement", "Choisissez votre boisson" }, menu.Menu.Select(m => m.Title));
			Product wrap = menu.Menu[1].ProductList.Single(p => p.Name == "Le wrap poulet");
			// A menu step's product carries its extra price and its product data.
			Assert.Equal((2.5m, 1, "Le wrap poulet"), (wrap.PriceExtra, wrap.Data.State, wrap.Data.Name));
			// The default quantity of 1 set above becomes the fries' Quantity in step 2.
			Assert.Equal(1, menu.Menu[1].ProductList.Single(p => p.Name == "Les frites").Quantity);
			Assert.Equal(1, repository.GetProduct(salad).ReplacementList.Single().Data.State);
			// Looking up several references gives one entry per reference, null where no product
			// matches.
			Assert.Equal(new[] { "Oasis", null }, repository.GetProduct(new[] { "502", "999" }).Select(p => p?.Name));

			// A product switched off leaves its category at the next merge.
			products.SwitchState(repository.GetProduct("502").Id);
			// Merge rereads the database, so the product switched off above is dropped from its
			// category.
			repository.Merge();
			Assert.Equal(new[] { "Coca Cola", "Perrier" }, repository.CategoryList.Single(c => c.Name == "Boissons").ProductList.Select(p => p.Name).Order());
		}
		finally
		{
			// Dispose lets the next Instance build a new cache, then releases the products' WPF
			// images, which cannot be loaded here.
			Assert.Throws<FileNotFoundException>(repository.Dispose);
		}
	}

	[Fact]
	public void RepositoryBuildsTheCatalogueOnHfsql()
	{
		using var database = new KioskDatabase(demo: true, hfsql: true);
		// The basque salad gets the demo option "Epice" and the first allergen.
		database.Db.Product.AddAllergen(database.Db.Product.Get("201"), 1);
		new ServiceProduct().AddCustomProduct(new Product { Id = 5, CustomList = new List<Custom> { new Custom { Id = 2 } } });
		Repository repository = Repository.Instance;
		try
		{
			Assert.Equal(new[] { "Coca Cola", "Oasis", "Perrier" }, repository.CategoryList.Single(c => c.Name == "Boissons").ProductList.Select(p => p.Name).Order());
			// Each of the demo menu's three steps offers three products.
			Assert.Equal(new[] { 3, 3, 3 }, repository.GetProduct("101").Menu.Select(m => m.ProductList.Count));
			Assert.Equal("Epice", repository.GetProduct("201").CustomList.Single().Name);
			// Allergen 1 is read back by its name.
			Assert.Equal("Anhydride sulfureux et sulfites", repository.GetProduct("201").AllergenList.Single().Name);
		}
		finally
		{
			Assert.Throws<FileNotFoundException>(repository.Dispose);
		}
	}
}
