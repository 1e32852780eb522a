/*
 * License contract: read by reference or without one, update, update state, create, delete.
 */
using System.Collections.Generic;
using ElneTro.Data.DAO;

namespace ElneTro.Data.Query;

public interface ILicense
{
	License Get(string reference);
	License Get();
	void Update(License license);
	void UpdateState(License license);
	void Create(License model);
	void Delete(License model);
	void DeleteAll();
}
