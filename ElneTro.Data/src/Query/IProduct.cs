/*
 * Declares the product store's queries and writes: lookups by integer id or string reference,
 * lists filtered by category and menu, stock and full updates, and each product's category,
 * allergen, menu, replacement, suggestion, linked and custom entries.
 */
using System.Collections.Generic;
using ElneTro.Data.DAO;

namespace ElneTro.Data.Query;

public interface IProduct
{
	Product Get(int id);
	Product Get(string reference);
	List<Product> GetAll();
	List<Product> GetAllActive();
	List<Product> GetWithMenu();
	List<Product> GetWithoutMenu();
	List<Product> GetByCategory(int categoryId);
	List<Product> GetByCategoryWithoutMenu(int categoryId);
	void UpdateStock(Product model);
	/// <summary>
	/// Unlike GetByCategory, this also takes an order id and a search string.
	/// </summary>
	List<Product> GetAllByCategory(int categoryId, int orderId, string productSearch);
	List<Product> GetAllergen();
	void Delete(int id);
	List<ProductCategory> GetProductCategoryList(int productId);
	List<MenuProduct> GetMenuProductList(int productId);
	void Create(Product model);
	void CreateProductCategory(int productId, int categoryId);
	/// <summary>
	/// Batch counterpart of CreateProductCategory(int, int), taking ready-built ProductCategory
	/// entities.
	/// </summary>
	void CreateProductCategory(List<ProductCategory> modelList);
	void AddAllergen(Product model, int allergenId);
	void Update(Product model);
	List<ReplacementProduct> GetReplacementList(int productId);
	void CreateReplacementProduct(ReplacementProduct entity);
	/// <summary>
	/// Takes the same product and replacement id pair that DeleteReplacement takes.
	/// </summary>
	bool ReplacementProductExists(int productId, int replacementId);
	void DeleteReplacement(int productId, int replacementId);
	List<SuggestionProduct> GetSuggestionList(int productId);
	void CreateSuggestionProduct(SuggestionProduct entity);
	bool SuggestionProductExists(int productId, int suggestionId);
	void DeleteSuggestion(int productId, int suggestionId);
	List<LinkedProduct> GetLinkedList(int productId);
	List<ReplacementProduct> GetAllReplacement();
	List<ProductAllergen> GetProductAllergenList(int productId);
	List<CustomProduct> GetCustomProductList(int productId);
	void CreateCustomProduct(CustomProduct entity);
}
