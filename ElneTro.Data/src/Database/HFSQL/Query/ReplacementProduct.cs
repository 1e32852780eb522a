/*
 * Reads every replacement product row from the BorneReplacementProduct table through the context
 * it receives. It implements IReplacementProduct for HFSQL.
 */
using System.Collections.Generic;
using ElneTro.Data.DAO;
using ElneTro.Data.Query;

namespace ElneTro.Data.Database.HFSQL.Query;

public class ReplacementProduct : IReplacementProduct
{
	private readonly DatabaseContext _ctx;

	public ReplacementProduct(DatabaseContext context)
	{
		_ctx = context;
	}

	public List<DAO.ReplacementProduct> GetAll()
	{
		return _ctx.ToList<DAO.ReplacementProduct>("SELECT * FROM BorneReplacementProduct");
	}
}
