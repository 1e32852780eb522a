/*
 * Contract for loading all tariff rows as DAO.Price objects.
 */
using System.Collections.Generic;
using ElneTro.Data.DAO;

namespace ElneTro.Data.Query;

public interface IPrice
{
	List<Price> GetAll();
}
