/*
 * Contract for creating allergens and reading one by id or all.
 */
using System.Collections.Generic;
using ElneTro.Data.DAO;

namespace ElneTro.Data.Query;

public interface IAllergen
{
	void Create(Allergen model);
	Allergen Get(int id);
	List<Allergen> GetAll();
}
