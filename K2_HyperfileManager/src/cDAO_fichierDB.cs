/*
 * Wraps a WLangage object holding the description of one table: its name and path, the names of
 * its key, auto-id, date and site columns, its link to a parent table, a column array and a
 * date/site filter flag. Properties are forwarded by name through m_LiaisonInstance as in the
 * other proxies, with no .NET-side copy. A constructor allocates the instance, optionally passing
 * a name. The methods then work on that instance: one returns a cDAO_record proxy, and the others
 * return text built by the runtime.
 */
using System;
namespace WL
{

	/// <summary>
	/// Hidden from COM; cDAO_fichierDB_Requete derives from this class and reuses m_LiaisonInstance
	/// and every member below.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class cDAO_fichierDB
	{
		// Déclarations des attributs associés à une instance WLangage
		static cDAO_fichierDB()
		{
			// Ensures the context is initialised before any constructor reads
			// K2_HyperfileManagerContexte.m_nContexte; the first derived instance triggers it too,
			// since the base type is initialised before its constructor runs.
			K2_HyperfileManagerContexte.InitContexte();
		}
		/// <summary>
		/// Protected internal so the derived query class can store its own allocated instance here;
		/// it is null after the InternalConstructor overload until that happens.
		/// </summary>
		internal protected WLangage.Runtime.LiaisonInstance m_LiaisonInstance;

		// Constructeurs

		protected internal cDAO_fichierDB( WLangage.Runtime.InternalConstructor p)
		{
		}
		/// <summary>
		/// Adopts an existing link without allocating anything in the runtime.
		/// </summary>
		protected internal cDAO_fichierDB( WLangage.Runtime.LiaisonInstance p)
		{
			m_LiaisonInstance = p;
		}

		// Gestion des membres
		public string nomFichier {
			get	{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				m_LiaisonInstance.GetMembreInstance("nomFichier");
				object o = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(string));
				return (string)Convert.ChangeType(o, typeof(string));
			}
			set {
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				WLangage.Runtime.LiaisonInstance.AddParam(value);
				m_LiaisonInstance.SetMembreInstance("nomFichier");
			}
		}
		public string cheminFichier {
			get	{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				m_LiaisonInstance.GetMembreInstance("cheminFichier");
				object o = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(string));
				return (string)Convert.ChangeType(o, typeof(string));
			}
			set {
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				WLangage.Runtime.LiaisonInstance.AddParam(value);
				m_LiaisonInstance.SetMembreInstance("cheminFichier");
			}
		}
		public string nomRubCle {
			get	{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				m_LiaisonInstance.GetMembreInstance("nomRubCle");
				object o = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(string));
				return (string)Convert.ChangeType(o, typeof(string));
			}
			set {
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				WLangage.Runtime.LiaisonInstance.AddParam(value);
				m_LiaisonInstance.SetMembreInstance("nomRubCle");
			}
		}
		public string nomRubIdAuto {
			get	{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				m_LiaisonInstance.GetMembreInstance("nomRubIdAuto");
				object o = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(string));
				return (string)Convert.ChangeType(o, typeof(string));
			}
			set {
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				WLangage.Runtime.LiaisonInstance.AddParam(value);
				m_LiaisonInstance.SetMembreInstance("nomRubIdAuto");
			}
		}
		/// <summary>
		/// Decimal conversion: a null result throws InvalidCastException, while a numeric value of
		/// another type is converted, e.g. an integer 42 becomes 42m.
		/// </summary>
		public decimal valIdMemo {
			get	{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				m_LiaisonInstance.GetMembreInstance("valIdMemo");
				object o = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(decimal));
				return (decimal)Convert.ChangeType(o, typeof(decimal));
			}
			set {
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				WLangage.Runtime.LiaisonInstance.AddParam(value);
				m_LiaisonInstance.SetMembreInstance("valIdMemo");
			}
		}
		public string nomRubDate {
			get	{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				m_LiaisonInstance.GetMembreInstance("nomRubDate");
				object o = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(string));
				return (string)Convert.ChangeType(o, typeof(string));
			}
			set {
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				WLangage.Runtime.LiaisonInstance.AddParam(value);
				m_LiaisonInstance.SetMembreInstance("nomRubDate");
			}
		}
		public string nomRubSite {
			get	{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				m_LiaisonInstance.GetMembreInstance("nomRubSite");
				object o = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(string));
				return (string)Convert.ChangeType(o, typeof(string));
			}
			set {
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				WLangage.Runtime.LiaisonInstance.AddParam(value);
				m_LiaisonInstance.SetMembreInstance("nomRubSite");
			}
		}
		public string nomFicParent {
			get	{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				m_LiaisonInstance.GetMembreInstance("nomFicParent");
				object o = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(string));
				return (string)Convert.ChangeType(o, typeof(string));
			}
			set {
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				WLangage.Runtime.LiaisonInstance.AddParam(value);
				m_LiaisonInstance.SetMembreInstance("nomFicParent");
			}
		}
		public string nomRubIdLiaisonCoteParent {
			get	{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				m_LiaisonInstance.GetMembreInstance("nomRubIdLiaisonCoteParent");
				object o = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(string));
				return (string)Convert.ChangeType(o, typeof(string));
			}
			set {
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				WLangage.Runtime.LiaisonInstance.AddParam(value);
				m_LiaisonInstance.SetMembreInstance("nomRubIdLiaisonCoteParent");
			}
		}
		public string nomRubLiaisonParentCoteFichier {
			get	{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				m_LiaisonInstance.GetMembreInstance("nomRubLiaisonParentCoteFichier");
				object o = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(string));
				return (string)Convert.ChangeType(o, typeof(string));
			}
			set {
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				WLangage.Runtime.LiaisonInstance.AddParam(value);
				m_LiaisonInstance.SetMembreInstance("nomRubLiaisonParentCoteFichier");
			}
		}
		public bool filtreDateSite {
			get	{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				m_LiaisonInstance.GetMembreInstance("filtreDateSite");
				object o = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(bool));
				return (bool)Convert.ChangeType(o, typeof(bool));
			}
			set {
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				WLangage.Runtime.LiaisonInstance.AddParam(value);
				m_LiaisonInstance.SetMembreInstance("filtreDateSite");
			}
		}
		/// <summary>
		/// Converting to object changes nothing, so callers get the runtime's value as is and must
		/// know its actual type themselves.
		/// </summary>
		public object tblRub {
			get	{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				m_LiaisonInstance.GetMembreInstance("tblRub");
				object o = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(object));
				return Convert.ChangeType(o, typeof(object));
			}
			set {
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				WLangage.Runtime.LiaisonInstance.AddParam(value);
				m_LiaisonInstance.SetMembreInstance("tblRub");
			}
		}

		// Constructeur et destructeur
		public cDAO_fichierDB(/*ByRef*/ ref object nomFichierDB)
		{
			// The name is pushed before AlloueInstance so the WLangage constructor receives it.
			// Afterwards the caller's variable is overwritten with the value read back at index 0.
			WLangage.Runtime.LiaisonInstance.PrepareAppel();
			WLangage.Runtime.LiaisonInstance.AddParam(nomFichierDB);
			m_LiaisonInstance = WLangage.Runtime.LiaisonInstance.AlloueInstance(K2_HyperfileManagerContexte.m_nContexte, "cDAO_fichierDB", this);
			nomFichierDB = (object)WLangage.Runtime.LiaisonInstance.pGetParam(0);
		}
		public cDAO_fichierDB()
		{
			// Allocates the instance without pushing any constructor argument.
			WLangage.Runtime.LiaisonInstance.PrepareAppel();
			m_LiaisonInstance = WLangage.Runtime.LiaisonInstance.AlloueInstance(K2_HyperfileManagerContexte.m_nContexte, "cDAO_fichierDB", this);
		}

		// Déclaration des méthodes
		public cDAO_record initialiseRecordValDefaut()
		{
			WLangage.Runtime.LiaisonInstance.PrepareAppel();
			// The result must become a cDAO_record proxy. Convert.ChangeType accepts a
			// non-IConvertible object only when its type is exactly cDAO_record, and throws
			// InvalidCastException otherwise.
			m_LiaisonInstance.AppelMethodeInstance("initialiseRecordValDefaut", 1);
			object o = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(cDAO_record));
			return (cDAO_record)Convert.ChangeType(o, typeof(cDAO_record));
		}
		public string formatteValeurSelonTypeRubrique(/*ByRef*/ ref object valeur, /*ByRef*/ ref object nomRubrique, /*ByRef*/ ref object formatDateEntree)
		{
			// The three values are pushed in the order valeur, nomRubrique, formatDateEntree and
			// read back below at indexes 0, 1 and 2. Both orders must stay in step, or the ref
			// arguments get each other's values.
			WLangage.Runtime.LiaisonInstance.PrepareAppel();
			WLangage.Runtime.LiaisonInstance.AddParam(valeur);
			WLangage.Runtime.LiaisonInstance.AddParam(nomRubrique);
			WLangage.Runtime.LiaisonInstance.AddParam(formatDateEntree);
			m_LiaisonInstance.AppelMethodeInstance("formatteValeurSelonTypeRubrique", 1);
			// All three ref arguments are overwritten after the call, even when the callee left
			// them unchanged.
			valeur = (object)WLangage.Runtime.LiaisonInstance.pGetParam(0);
			nomRubrique = (object)WLangage.Runtime.LiaisonInstance.pGetParam(1);
			formatDateEntree = (object)WLangage.Runtime.LiaisonInstance.pGetParam(2);
			// The returned text is fetched after the parameters are read back; a null result stays
			// null.
			object o = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(string));
			return (string)Convert.ChangeType(o, typeof(string));
		}
		public string compteNombreLignesTxtSQL()
		{
			WLangage.Runtime.LiaisonInstance.PrepareAppel();
			// Takes nothing from the caller, so the result depends only on the instance's state;
			// it arrives as a string, and callers wanting a number must parse it.
			m_LiaisonInstance.AppelMethodeInstance("compteNombreLignesTxtSQL", 1);
			object o = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(string));
			return (string)Convert.ChangeType(o, typeof(string));
		}
		public string renvoyerSelectSQLsansParams(/*ByRef*/ ref object tableauAlias)
		{
			WLangage.Runtime.LiaisonInstance.PrepareAppel();
			// The alias array is pushed as the single parameter and read back into tableauAlias
			// after the call, so changes the runtime makes to it reach the caller.
			WLangage.Runtime.LiaisonInstance.AddParam(tableauAlias);
			m_LiaisonInstance.AppelMethodeInstance("renvoyerSelectSQLsansParams", 1);
			tableauAlias = (object)WLangage.Runtime.LiaisonInstance.pGetParam(0);
			object o = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(string));
			return (string)Convert.ChangeType(o, typeof(string));
		}

	} // Fin cDAO_fichierDB
}
