/*
 * Part of the WLangage runtime stand-in (see LiaisonInstance.cs and c0_Main.cs): the parameters of
 * a register request, kept as members (JsonObjetVelmetia: the request's JSON).
 */
namespace WLangage.Runtime.Classes
{
	public class cVelmetiaParamRequete : RuntimeObject
	{
	}
}
