/*
 * Contract to list, read by id, create, update and delete customs.
 */
using System.Collections.Generic;
using ElneTro.Data.DAO;

namespace ElneTro.Data.Query;

public interface ICustom
{
	List<Custom> Get();
	Custom Get(int id);
	void Create(Custom model);
	void Delete(int id);
	void Update(Custom model);
}
