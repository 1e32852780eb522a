/*
 * Loads every tariff row from the BorneTarif table into Price DAO objects through the context it
 * receives.
 */
using System.Collections.Generic;
using ElneTro.Data.Query;

namespace ElneTro.Data.Database.HFSQL.Query;

public class Price : IPrice
{
	private readonly DatabaseContext _ctx;

	public Price(DatabaseContext context)
	{
		_ctx = context;
	}

	public List<DAO.Price> GetAll()
	{
		return _ctx.ToList<DAO.Price>("SELECT * FROM BorneTarif");
	}
}
