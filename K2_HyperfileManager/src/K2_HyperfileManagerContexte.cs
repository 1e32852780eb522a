/// <summary>
/// Contexte K2_HyperfileManager
/// </summary>

using System;
using System.Runtime.InteropServices;
using WLangage.Runtime;

namespace WL
{
	/// <summary>
	/// Classe de gestion du contexte K2_HyperfileManager.
	/// </summary>
	[ComVisible(false)]
	class K2_HyperfileManagerContexte
	{
		/// <summary>
		/// Context id from loading the WDL. The value -1 means "not loaded yet", so InitContexte
		/// uses it as a once-only guard. Every DeclareFactory call then registers against this same
		/// id.
		/// </summary>
		internal static int m_nContexte = -1;

		/// <summary>
		/// Each __CreateN method builds one class around the binding instance the runtime passes
		/// in. These methods are reached only through the Factory delegates registered in
		/// InitContexte.
		/// </summary>
		static Object __Create0(LiaisonInstance liaison)
		{
			return new cCodeControlleur(liaison);
		}

		static Object __Create1(LiaisonInstance liaison)
		{
			return new cDAO_Connecteur_BaseHF(liaison);
		}

		static Object __Create2(LiaisonInstance liaison)
		{
			return new cDAO_CRUD_Interface(liaison);
		}

		static Object __Create3(LiaisonInstance liaison)
		{
			return new cDAO_DROITS_Fichier(liaison);
		}

		static Object __Create4(LiaisonInstance liaison)
		{
			return new cDAO_DROITS_Serveur(liaison);
		}

		static Object __Create5(LiaisonInstance liaison)
		{
			return new cDAO_fichierDB(liaison);
		}

		static Object __Create6(LiaisonInstance liaison)
		{
			return new cDAO_fichierDB_Requete(liaison);
		}

		static Object __Create7(LiaisonInstance liaison)
		{
			return new cDAO_record(liaison);
		}

		static Object __Create8(LiaisonInstance liaison)
		{
			return new cDAO_recordSet(liaison);
		}

		static Object __Create9(LiaisonInstance liaison)
		{
			return new cDAO_rubrique(liaison);
		}

		static Object __Create10(LiaisonInstance liaison)
		{
			return new cDAO_Utilisateur(liaison);
		}

		static Object __Create11(LiaisonInstance liaison)
		{
			return new cDAO_DROITS_Base(liaison);
		}

		static Object __Create12(LiaisonInstance liaison)
		{
			return new cHyperfileManager(liaison);
		}

		static Object __Create13(LiaisonInstance liaison)
		{
			return new cNet_Recordset(liaison);
		}

		/// <summary>
		/// Every call after the first does nothing, because the guard checks m_nContexte, which is
		/// left set once the WDL is loaded.
		/// </summary>
		internal static void InitContexte()
		{
			if (m_nContexte == -1) {
				// Overwriting -1 here is what makes later calls skip the block. It must come
				// before the DeclareFactory lines, since they all need this id.
				m_nContexte = LiaisonInstance.nInitWDL("", "K2_HyperfileManager.WDL", 0, -1);
				// The string is the class name the runtime looks up. It must be paired with the
				// __CreateN method that builds that same class, for example "cDAO_record" with
				// __Create7, or that name would build the wrong object.
				LiaisonInstance.DeclareFactory(m_nContexte, "cCodeControlleur", new Factory(__Create0));
				LiaisonInstance.DeclareFactory(m_nContexte, "cDAO_Connecteur_BaseHF", new Factory(__Create1));
				LiaisonInstance.DeclareFactory(m_nContexte, "cDAO_CRUD_Interface", new Factory(__Create2));
				LiaisonInstance.DeclareFactory(m_nContexte, "cDAO_DROITS_Fichier", new Factory(__Create3));
				LiaisonInstance.DeclareFactory(m_nContexte, "cDAO_DROITS_Serveur", new Factory(__Create4));
				LiaisonInstance.DeclareFactory(m_nContexte, "cDAO_fichierDB", new Factory(__Create5));
				LiaisonInstance.DeclareFactory(m_nContexte, "cDAO_fichierDB_Requete", new Factory(__Create6));
				LiaisonInstance.DeclareFactory(m_nContexte, "cDAO_record", new Factory(__Create7));
				LiaisonInstance.DeclareFactory(m_nContexte, "cDAO_recordSet", new Factory(__Create8));
				LiaisonInstance.DeclareFactory(m_nContexte, "cDAO_rubrique", new Factory(__Create9));
				LiaisonInstance.DeclareFactory(m_nContexte, "cDAO_Utilisateur", new Factory(__Create10));
				LiaisonInstance.DeclareFactory(m_nContexte, "cDAO_DROITS_Base", new Factory(__Create11));
				LiaisonInstance.DeclareFactory(m_nContexte, "cHyperfileManager", new Factory(__Create12));
				// Adding a class takes a new __CreateN method and a matching DeclareFactory line
				// inside this guard.
				LiaisonInstance.DeclareFactory(m_nContexte, "cNet_Recordset", new Factory(__Create13));
			}
		}
	}
}
