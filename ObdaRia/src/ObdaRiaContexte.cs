/// <summary>
/// Contexte ObdaRia
/// </summary>

using System;
using System.Runtime.InteropServices;
using WLangage.Runtime;

namespace WL
{
	/// <summary>
	/// Classe de gestion du contexte ObdaRia.
	/// </summary>
	[ComVisible(false)]
	class ObdaRiaContexte
	{
		/// <summary>
		/// Context id from loading the WDL; -1 means "not loaded yet".
		/// </summary>
		internal static int m_nContexte = -1;

		static Object __Create0(LiaisonInstance liaison)
		{
			return new c0_Velmetia_SocketUSer(liaison);
		}

		static Object __Create1(LiaisonInstance liaison)
		{
			return new cDLL_Item_OBJET_CommandeDetail(liaison);
		}

		static Object __Create2(LiaisonInstance liaison)
		{
			return new cVelmetiaParamRequete(liaison);
		}

		internal static void InitContexte()
		{
			if (m_nContexte == -1) {
				m_nContexte = LiaisonInstance.nInitWDL("", "ObdaRia.WDL", 0, -1);
				LiaisonInstance.DeclareFactory(m_nContexte, "c0_Velmetia_SocketUSer", new Factory(__Create0));
				LiaisonInstance.DeclareFactory(m_nContexte, "cDLL_Item_OBJET_CommandeDetail", new Factory(__Create1));
				LiaisonInstance.DeclareFactory(m_nContexte, "cVelmetiaParamRequete", new Factory(__Create2));
			}
		}
	}
}
