/*
 * Lock contract keyed by a type and value pair, plus a Reset.
 */
using System.Collections.Generic;
using ElneTro.Data.DAO;

namespace ElneTro.Data.Query;

public interface ILock
{
	Lock Get(string type, string value);
	void Delete(string type, string value);
	void Create(Lock model);
	void Update(Lock model);
	void Reset();
}
