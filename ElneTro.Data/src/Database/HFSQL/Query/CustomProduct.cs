/*
 * Reads every custom product row from the BorneCustomProduct table through the context it
 * receives. It is the HFSQL implementation of ICustomProduct.
 */
using System.Collections.Generic;
using ElneTro.Data.DAO;
using ElneTro.Data.Query;

namespace ElneTro.Data.Database.HFSQL.Query;

public class CustomProduct : ICustomProduct
{
	private readonly DatabaseContext _ctx;

	public CustomProduct(DatabaseContext context)
	{
		_ctx = context;
	}

	public List<DAO.CustomProduct> GetAll()
	{
		// The DAO prefix is needed here because this class has the same name as the row type.
		return _ctx.ToList<DAO.CustomProduct>("SELECT * FROM BorneCustomProduct");
	}
}
