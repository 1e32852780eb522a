/*
 * Custom value contract: list by parent custom id, read, create, update and delete.
 */
using System.Collections.Generic;
using ElneTro.Data.DAO;

namespace ElneTro.Data.Query;

public interface ICustomValue
{
	List<CustomValue> GetByCustomId(int customId);
	CustomValue Get(int id);
	void Create(CustomValue model);
	void Update(CustomValue model);
	void Delete(int id);
}
