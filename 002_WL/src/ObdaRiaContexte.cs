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

		internal static void InitContexte()
		{
			if (m_nContexte == -1) {
				m_nContexte = LiaisonInstance.nInitWDL("", "ObdaRia.WDL", 0, -1);
				LiaisonInstance.DeclareFactory(m_nContexte, "c0_Velmetia_SocketUSer", new Factory(__Create0));
			}
		}
	}
}
