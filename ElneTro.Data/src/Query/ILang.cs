/*
 * Language entry contract: read all, by id, or filtered by entity type and culture.
 */
using System.Collections.Generic;
using ElneTro.Data.DAO;

namespace ElneTro.Data.Query;

public interface ILang
{
	List<Lang> Get();
	Lang Get(int id);
	List<Lang> Get(int entityType, string culture);
	List<Lang> Get(int entityType, int entityId, string culture);
	void Update(Lang model);
	void Create(Lang model);
}
