/*
 * Declares reading Params records, all or by string keys, plus updating and creating them.
 */
using System.Collections.Generic;
using ElneTro.Data.DAO;

namespace ElneTro.Data.Query;

public interface IParams
{
	List<Params> Get();
	Params Get(string key);
	List<Params> Get(string[] keys);
	void Update(List<Params> models);
	void Update(Params model);
	void Create(Params model);
}
