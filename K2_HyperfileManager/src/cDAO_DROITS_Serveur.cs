/*
 * Exposes a WLangage object holding one server user's rights as .NET properties: a set of bool
 * flags plus a protected connection name. Nothing is stored on the .NET side, because every get
 * and set is forwarded by member name through m_LiaisonInstance. Each read therefore asks the
 * runtime again, and each write is sent at once. Every call follows one order: PrepareAppel, then
 * any AddParam values, then the runtime call, then the returned value is fetched and converted.
 * HModifieDroitServeur takes no arguments, so it works on whatever flag values were set on the
 * instance beforehand.
 */
using System;
namespace WL
{

	/// <summary>
	/// Hidden from COM clients; an instance carries no data of its own beyond the link held in
	/// m_LiaisonInstance.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class cDAO_DROITS_Serveur
	{
		// Déclarations des attributs associés à une instance WLangage
		static cDAO_DROITS_Serveur()
		{
			// Runs once, before the first instance is built or a static member is used, so
			// InitContexte has already run when the public constructor passes
			// K2_HyperfileManagerContexte.m_nContexte to AlloueInstance.
			K2_HyperfileManagerContexte.InitContexte();
		}
		/// <summary>
		/// Link that every property and method goes through; it stays null after the
		/// InternalConstructor overload, and any member access then throws NullReferenceException
		/// until it is set.
		/// </summary>
		internal protected WLangage.Runtime.LiaisonInstance m_LiaisonInstance;

		// Constructeurs

		protected internal cDAO_DROITS_Serveur( WLangage.Runtime.InternalConstructor p)
		{
		}
		/// <summary>
		/// Unlike the InternalConstructor overload above, which leaves the link null for someone
		/// else to fill, this one adopts the given link as is and allocates nothing in the runtime.
		/// </summary>
		protected internal cDAO_DROITS_Serveur( WLangage.Runtime.LiaisonInstance p)
		{
			m_LiaisonInstance = p;
		}

		// Gestion des membres
		public bool m_bDroitDéconnecteClient {
			// The member name string must match the WLangage member exactly, accents included,
			// since it is the only thing tying this property to the runtime field. The raw result
			// goes through Convert.ChangeType, and a null result throws InvalidCastException
			// because bool is a value type.
			get	{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				m_LiaisonInstance.GetMembreInstance("m_bDroitDéconnecteClient");
				object o = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(bool));
				return (bool)Convert.ChangeType(o, typeof(bool));
			}
			// The new value is pushed as the sole parameter after PrepareAppel and before
			// SetMembreInstance; every setter in these proxies uses the same three steps.
			set {
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				WLangage.Runtime.LiaisonInstance.AddParam(value);
				m_LiaisonInstance.SetMembreInstance("m_bDroitDéconnecteClient");
			}
		}
		/// <summary>
		/// Same pattern as above with only the name string changed: renaming the .NET property is
		/// harmless, but editing the string breaks the link to the runtime member.
		/// </summary>
		public bool m_bDroitArrêtServeur {
			get	{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				m_LiaisonInstance.GetMembreInstance("m_bDroitArrêtServeur");
				object o = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(bool));
				return (bool)Convert.ChangeType(o, typeof(bool));
			}
			set {
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				WLangage.Runtime.LiaisonInstance.AddParam(value);
				m_LiaisonInstance.SetMembreInstance("m_bDroitArrêtServeur");
			}
		}
		public bool m_bDroitChangeMotDePasse {
			get	{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				m_LiaisonInstance.GetMembreInstance("m_bDroitChangeMotDePasse");
				object o = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(bool));
				return (bool)Convert.ChangeType(o, typeof(bool));
			}
			set {
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				WLangage.Runtime.LiaisonInstance.AddParam(value);
				m_LiaisonInstance.SetMembreInstance("m_bDroitChangeMotDePasse");
			}
		}
		public bool m_bDroitCréationBDD {
			get	{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				m_LiaisonInstance.GetMembreInstance("m_bDroitCréationBDD");
				object o = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(bool));
				return (bool)Convert.ChangeType(o, typeof(bool));
			}
			set {
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				WLangage.Runtime.LiaisonInstance.AddParam(value);
				m_LiaisonInstance.SetMembreInstance("m_bDroitCréationBDD");
			}
		}
		public bool m_bDroitEnvoieMessageVersClient {
			get	{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				m_LiaisonInstance.GetMembreInstance("m_bDroitEnvoieMessageVersClient");
				object o = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(bool));
				return (bool)Convert.ChangeType(o, typeof(bool));
			}
			set {
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				WLangage.Runtime.LiaisonInstance.AddParam(value);
				m_LiaisonInstance.SetMembreInstance("m_bDroitEnvoieMessageVersClient");
			}
		}
		public bool m_bDroitGèreTâche {
			get	{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				m_LiaisonInstance.GetMembreInstance("m_bDroitGèreTâche");
				object o = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(bool));
				return (bool)Convert.ChangeType(o, typeof(bool));
			}
			set {
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				WLangage.Runtime.LiaisonInstance.AddParam(value);
				m_LiaisonInstance.SetMembreInstance("m_bDroitGèreTâche");
			}
		}
		public bool m_bDroitLectureLogStat {
			get	{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				m_LiaisonInstance.GetMembreInstance("m_bDroitLectureLogStat");
				object o = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(bool));
				return (bool)Convert.ChangeType(o, typeof(bool));
			}
			set {
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				WLangage.Runtime.LiaisonInstance.AddParam(value);
				m_LiaisonInstance.SetMembreInstance("m_bDroitLectureLogStat");
			}
		}
		public bool m_bDroitPriorité {
			get	{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				m_LiaisonInstance.GetMembreInstance("m_bDroitPriorité");
				object o = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(bool));
				return (bool)Convert.ChangeType(o, typeof(bool));
			}
			set {
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				WLangage.Runtime.LiaisonInstance.AddParam(value);
				m_LiaisonInstance.SetMembreInstance("m_bDroitPriorité");
			}
		}
		public bool m_bDroitRéplicationServeur {
			get	{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				m_LiaisonInstance.GetMembreInstance("m_bDroitRéplicationServeur");
				object o = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(bool));
				return (bool)Convert.ChangeType(o, typeof(bool));
			}
			set {
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				WLangage.Runtime.LiaisonInstance.AddParam(value);
				m_LiaisonInstance.SetMembreInstance("m_bDroitRéplicationServeur");
			}
		}
		/// <summary>
		/// Each flag is read or written by its own call, so setting several flags costs one runtime
		/// round trip per flag.
		/// </summary>
		public bool m_bDroitChangeDroit {
			get	{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				m_LiaisonInstance.GetMembreInstance("m_bDroitChangeDroit");
				object o = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(bool));
				return (bool)Convert.ChangeType(o, typeof(bool));
			}
			set {
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				WLangage.Runtime.LiaisonInstance.AddParam(value);
				m_LiaisonInstance.SetMembreInstance("m_bDroitChangeDroit");
			}
		}
		public bool m_bDroitGestionUtilisateur {
			get	{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				m_LiaisonInstance.GetMembreInstance("m_bDroitGestionUtilisateur");
				object o = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(bool));
				return (bool)Convert.ChangeType(o, typeof(bool));
			}
			set {
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				WLangage.Runtime.LiaisonInstance.AddParam(value);
				m_LiaisonInstance.SetMembreInstance("m_bDroitGestionUtilisateur");
			}
		}
		public bool m_bDroitSauvegarde {
			get	{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				m_LiaisonInstance.GetMembreInstance("m_bDroitSauvegarde");
				object o = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(bool));
				return (bool)Convert.ChangeType(o, typeof(bool));
			}
			set {
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				WLangage.Runtime.LiaisonInstance.AddParam(value);
				m_LiaisonInstance.SetMembreInstance("m_bDroitSauvegarde");
			}
		}
		public bool m_bDroitVisualisationUtilisateur {
			get	{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				m_LiaisonInstance.GetMembreInstance("m_bDroitVisualisationUtilisateur");
				object o = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(bool));
				return (bool)Convert.ChangeType(o, typeof(bool));
			}
			set {
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				WLangage.Runtime.LiaisonInstance.AddParam(value);
				m_LiaisonInstance.SetMembreInstance("m_bDroitVisualisationUtilisateur");
			}
		}
		/// <summary>
		/// Protected, so only subclasses can read or change it; converting to string passes a null
		/// result through as null instead of throwing.
		/// </summary>
		protected string nomConnexion {
			get	{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				m_LiaisonInstance.GetMembreInstance("nomConnexion");
				object o = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(string));
				return (string)Convert.ChangeType(o, typeof(string));
			}
			set {
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				WLangage.Runtime.LiaisonInstance.AddParam(value);
				m_LiaisonInstance.SetMembreInstance("nomConnexion");
			}
		}

		// Constructeur et destructeur
		public cDAO_DROITS_Serveur()
		{
			// PrepareAppel comes before AlloueInstance as before any other call. The class name
			// string selects which WLangage class is instantiated, and this proxy is handed over
			// along with it.
			WLangage.Runtime.LiaisonInstance.PrepareAppel();
			m_LiaisonInstance = WLangage.Runtime.LiaisonInstance.AlloueInstance(K2_HyperfileManagerContexte.m_nContexte, "cDAO_DROITS_Serveur", this);
		}

		// Déclaration des méthodes
		public virtual bool HModifieDroitServeur()
		{
			WLangage.Runtime.LiaisonInstance.PrepareAppel();
			// No arguments are pushed. The 1 here appears on every call in these proxies that
			// reads a return value, while the void methods of cDAO_record pass 0.
			m_LiaisonInstance.AppelMethodeInstance("HModifieDroitServeur", 1);
			// The result is fetched only after the call and converted to bool the same way as in
			// the property getters.
			object o = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(bool));
			return (bool)Convert.ChangeType(o, typeof(bool));
		}

	} // Fin cDAO_DROITS_Serveur
}
