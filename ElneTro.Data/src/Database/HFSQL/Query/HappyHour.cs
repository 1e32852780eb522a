/*
 * Reads happy-hour rows from the BorneHappyHour table through the context it receives. Only GetAll
 * queries the context; the other two methods return new empty lists.
 */
using System.Collections.Generic;
using ElneTro.Data.DAO;
using ElneTro.Data.Query;

namespace ElneTro.Data.Database.HFSQL.Query;

public class HappyHour : IHappyHour
{
	private readonly DatabaseContext _ctx;

	public HappyHour(DatabaseContext context)
	{
		_ctx = context;
	}

	public List<DAO.HappyHour> GetAll()
	{
		return _ctx.ToList<DAO.HappyHour>("SELECT * FROM BorneHappyHour");
	}

	public List<DAO.HappyHour> GetHappyHours()
	{
		return new List<DAO.HappyHour>();
	}

	public List<DAO.ProductPrice> GetSpecialPrices(int priceId)
	{
		return new List<DAO.ProductPrice>();
	}
}
