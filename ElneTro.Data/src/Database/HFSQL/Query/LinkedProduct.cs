/*
 * Reads every linked product row from the BorneLinkedProduct table through the context it
 * receives. It implements ILinkedProduct for HFSQL.
 */
using System.Collections.Generic;
using ElneTro.Data.DAO;
using ElneTro.Data.Query;

namespace ElneTro.Data.Database.HFSQL.Query;

public class LinkedProduct : ILinkedProduct
{
	private readonly DatabaseContext _ctx;

	public LinkedProduct(DatabaseContext context)
	{
		_ctx = context;
	}

	public List<DAO.LinkedProduct> GetAll()
	{
		return _ctx.ToList<DAO.LinkedProduct>("SELECT * FROM BorneLinkedProduct");
	}
}
