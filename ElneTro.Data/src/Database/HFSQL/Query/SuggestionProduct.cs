/*
 * Reads every suggestion product row from the BorneSuggestionProduct table through the context it
 * receives. It implements ISuggestionProduct for HFSQL.
 */
using System.Collections.Generic;
using ElneTro.Data.DAO;
using ElneTro.Data.Query;

namespace ElneTro.Data.Database.HFSQL.Query;

public class SuggestionProduct : ISuggestionProduct
{
	private readonly DatabaseContext _ctx;

	public SuggestionProduct(DatabaseContext context)
	{
		_ctx = context;
	}

	public List<DAO.SuggestionProduct> GetAll()
	{
		return _ctx.ToList<DAO.SuggestionProduct>("SELECT * FROM BorneSuggestionProduct");
	}
}
