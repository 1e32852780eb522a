/*
 * Reads every product allergen row from the BorneProductAllergen table through the context it
 * receives. It implements IProductAllergen for HFSQL.
 */
using System.Collections.Generic;
using ElneTro.Data.DAO;
using ElneTro.Data.Query;

namespace ElneTro.Data.Database.HFSQL.Query;

public class ProductAllergen : IProductAllergen
{
	private readonly DatabaseContext _ctx;

	public ProductAllergen(DatabaseContext context)
	{
		_ctx = context;
	}

	public List<DAO.ProductAllergen> GetAll()
	{
		return _ctx.ToList<DAO.ProductAllergen>("SELECT * FROM BorneProductAllergen");
	}
}
