/*
 * Contract for loading all replacement product rows as DAO.ReplacementProduct objects.
 */
using System.Collections.Generic;
using ElneTro.Data.DAO;

namespace ElneTro.Data.Query;

public interface IReplacementProduct
{
	List<ReplacementProduct> GetAll();
}
