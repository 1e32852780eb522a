/*
 * Declares catalogue reads, with category and product lists taking a DateTime, plus database
 * history, current date and deletion.
 */
using System;
using System.Collections.Generic;
using ElneTro.Data.DAO;

namespace ElneTro.Data.Query;

public interface IRepository
{
	DatabaseHistory GetDatabaseHistory();
	List<Category> GetCategoryList(DateTime current);
	List<Product> GetProductList(DateTime current);
	List<ReplacementProduct> GetReplacementProductList();
	int[] GetSuggestionId(int productId);
	DateTime GetCurrentDate();
	void DeleteDatabase();
}
