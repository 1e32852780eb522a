/*
 * Loads every per-article tariff row from the BorneTarifArticle table as ProductPrice DAO objects
 * through the context it receives.
 */
using System.Collections.Generic;
using ElneTro.Data.Query;

namespace ElneTro.Data.Database.HFSQL.Query;

public class ProductPrice : IProductPrice
{
	private readonly DatabaseContext _ctx;

	public ProductPrice(DatabaseContext context)
	{
		_ctx = context;
	}

	public List<DAO.ProductPrice> GetAll()
	{
		return _ctx.ToList<DAO.ProductPrice>("SELECT * FROM BorneTarifArticle");
	}
}
