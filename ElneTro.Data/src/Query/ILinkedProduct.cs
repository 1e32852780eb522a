/*
 * Contract for loading all linked product rows as DAO.LinkedProduct objects.
 */
using System.Collections.Generic;
using ElneTro.Data.DAO;

namespace ElneTro.Data.Query;

public interface ILinkedProduct
{
	List<LinkedProduct> GetAll();
}
