/*
 * Contract to add, update and read one cart by id.
 */
using System.Collections.Generic;
using ElneTro.Data.DAO;

namespace ElneTro.Data.Query;

public interface ICart
{
	void Add(Cart cart);
	void Update(Cart model);
	Cart Get(int id);
}
