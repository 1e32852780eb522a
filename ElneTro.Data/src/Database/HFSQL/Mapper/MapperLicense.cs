namespace ElneTro.Data.Database.HFSQL.Mapper;

using System;
using System.Collections.Generic;
using Type = System.Type;

using DAO;


public class MapperLicense : AMapper
{
	/// <summary>
	/// Fields are read through dynamic, so a missing column or a wrong type fails only at run time.
	/// State goes through Convert.ToInt16, which throws when the value exceeds the Int16 range, and
	/// an empty ActivationFail reads as null.
	/// </summary>
	public static new License Map(dynamic model)
	{
		return new License
		{
			Reference		= (string)model.reference,
			State			= Convert.ToInt16(model.state),
			DateStart		= MapDateTime((dynamic)model.datestart),
			DateEnd			= MapDateTime((dynamic)model.dateend),
			SecureKey		= (string)model.securekey,
            DateLastConnection = MapDateTime((dynamic)model.datelastconnection),
            ActivationFail      = MapInt(model.activationfail)
        };
	}

	public static List<License> MapList(List<object> value)
	{
		List<License>	results = new List<License>();

		// Each element is treated as dynamic so the runtime binder selects Map; output keeps input
		// order and an empty list gives an empty list.
		foreach(dynamic model in value)
		{
			License	result = Map(model);

			results.Add(result);
		}

		return results;
	}
}
