/*
 * Menu contract: read menus by product or id, create, update, delete, and manage menu-product
 * rows.
 */
using System.Collections.Generic;
using ElneTro.Data.DAO;

namespace ElneTro.Data.Query;

public interface IMenu
{
	List<Menu> GetByProduct(int productId);
	Menu Get(int id);
	void Create(Menu model);
	void Update(Menu model);
	void Delete(int id);
	void DeleteProductList(int id);
	List<MenuProduct> GetMenuProductList(int menuId);
}
