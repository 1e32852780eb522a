/*
 * Menu-product link contract, each link addressed by its menu id and product id.
 */
using System.Collections.Generic;
using ElneTro.Data.DAO;

namespace ElneTro.Data.Query;

public interface IMenuProduct
{
	void Create(MenuProduct model);
	void Update(MenuProduct model);
	void Delete(int menuId, int productId);
	MenuProduct Get(int menuId, int productId);
}
