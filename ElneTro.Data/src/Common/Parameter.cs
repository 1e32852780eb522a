/*
 * One setting as the program hands it around: a Params row (Key, Value, Description) or a design
 * value of config.ini, whose Type tells what it holds ("Color" or "").
 */
namespace ElneTro.Common
{
	public class Parameter
	{
		public string Key { get; set; }

		public string Value { get; set; }

		public string Type { get; set; }

		public string Description { get; set; }
	}
}
