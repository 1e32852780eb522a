/*
 * Category query contract; the SQLite Category class implements it, treating State 1 as active.
 */
using System.Collections.Generic;
using ElneTro.Data.DAO;

namespace ElneTro.Data.Query;

public interface ICategory
{
	List<Category> Get();
	/// <summary>
	/// That implementation returns one entry per id in order, with null where no row matches.
	/// </summary>
	List<Category> Get(List<int> idList);
	List<Category> GetAll();
	List<Category> GetAllActive();
	Category Get(int id);
	Category Get(string reference);
	List<Category> Search(string search);
	void Delete(int id);
	void DeleteProductCategory(ProductCategory entity);
	List<ProductCategory> GetProductCategoryList(int categoryId);
	void Create(Category model);
	void Update(Category model);
	List<Category> GetTree();
	List<Category> GetChild(int id);
}
