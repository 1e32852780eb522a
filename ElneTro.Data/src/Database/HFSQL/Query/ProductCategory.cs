/*
 * Reads every product category row from the BorneProductCategory table through the context it
 * receives. It implements IProductCategory for HFSQL.
 */
using System.Collections.Generic;
using ElneTro.Data.Query;

namespace ElneTro.Data.Database.HFSQL.Query;

public class ProductCategory : IProductCategory
{
	private readonly DatabaseContext _ctx;

	public ProductCategory(DatabaseContext context)
	{
		_ctx = context;
	}

	public List<DAO.ProductCategory> GetAll()
	{
		return _ctx.ToList<DAO.ProductCategory>("SELECT * FROM BorneProductCategory");
	}
}
