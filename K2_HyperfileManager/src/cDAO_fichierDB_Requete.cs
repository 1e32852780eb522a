/*
 * Extends cDAO_fichierDB with two more members, SQL text and a query object, for a description
 * built from a named query. Every inherited member reaches the same WLangage instance through the
 * inherited m_LiaisonInstance.
 */
using System;
namespace WL
{

	/// <summary>
	/// Has no static constructor of its own: building an instance initialises the base type first,
	/// and that initialises the context.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class cDAO_fichierDB_Requete:cDAO_fichierDB
	{

		// Constructeurs

		protected internal cDAO_fichierDB_Requete( WLangage.Runtime.InternalConstructor p):base(p)
		{
		}
		/// <summary>
		/// Passes an existing link straight to the base and allocates nothing.
		/// </summary>
		protected internal cDAO_fichierDB_Requete( WLangage.Runtime.LiaisonInstance p):base(p)
		{
		}

		// Gestion des membres
		public string sCodeSQL {
			get	{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				m_LiaisonInstance.GetMembreInstance("sCodeSQL");
				object o = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(string));
				return (string)Convert.ChangeType(o, typeof(string));
			}
			set {
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				WLangage.Runtime.LiaisonInstance.AddParam(value);
				m_LiaisonInstance.SetMembreInstance("sCodeSQL");
			}
		}
		/// <summary>
		/// Object-typed, so it is returned without any conversion.
		/// </summary>
		public object req {
			get	{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				m_LiaisonInstance.GetMembreInstance("req");
				object o = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(object));
				return Convert.ChangeType(o, typeof(object));
			}
			set {
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				WLangage.Runtime.LiaisonInstance.AddParam(value);
				m_LiaisonInstance.SetMembreInstance("req");
			}
		}

		// Constructeur et destructeur
		public cDAO_fichierDB_Requete(/*ByRef*/ ref object nomRequete, /*ByRef*/ ref object codeSqlVueSansParam):base((WLangage.Runtime.InternalConstructor)null)
		{
			WLangage.Runtime.LiaisonInstance.PrepareAppel();
			// nomRequete and codeSqlVueSansParam are pushed at indexes 0 and 1, and both are read
			// back into the caller's variables after allocation.
			WLangage.Runtime.LiaisonInstance.AddParam(nomRequete);
			WLangage.Runtime.LiaisonInstance.AddParam(codeSqlVueSansParam);
			// The base was built through the InternalConstructor overload and allocated nothing,
			// so exactly one instance is created here, of the WLangage class
			// cDAO_fichierDB_Requete rather than cDAO_fichierDB.
			m_LiaisonInstance = WLangage.Runtime.LiaisonInstance.AlloueInstance(K2_HyperfileManagerContexte.m_nContexte, "cDAO_fichierDB_Requete", this);
			nomRequete = (object)WLangage.Runtime.LiaisonInstance.pGetParam(0);
			codeSqlVueSansParam = (object)WLangage.Runtime.LiaisonInstance.pGetParam(1);
		}
		public cDAO_fichierDB_Requete():base((WLangage.Runtime.InternalConstructor)null)
		{
			// Same single allocation as above, with no constructor arguments pushed.
			WLangage.Runtime.LiaisonInstance.PrepareAppel();
			m_LiaisonInstance = WLangage.Runtime.LiaisonInstance.AlloueInstance(K2_HyperfileManagerContexte.m_nContexte, "cDAO_fichierDB_Requete", this);
		}

	} // Fin cDAO_fichierDB_Requete
}
