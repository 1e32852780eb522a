/*
 * Wraps classes that live in the WLangage runtime so .NET code can create them, read and write
 * their members and call their methods. Each wrapper holds a LiaisonInstance handle and forwards
 * every operation through one fixed sequence. First PrepareAppel, then AddParam once per argument
 * in order, then the get, set or call by member name. After that, pGetParam by index copies ref
 * arguments back, and pGetReturnedValue fetches any result. Every static constructor calls
 * K2_HyperfileManagerContexte.InitContexte, so m_nContexte is ready before the first allocation or
 * static call. cHyperfileManager forwards connection and SQL calls, one of which yields a
 * cDAO_recordSet, while cDAO_Utilisateur and cDAO_rubrique carry user and field data.
 */
namespace WL
{
	/// <summary>
	/// Wrapper around the runtime class "cDAO_recordSet". ComVisible(false) keeps it out of COM
	/// type exposure, so it is reached only from managed code.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class cDAO_recordSet  {
		/// <summary>
		/// Handle to the runtime object that every property and method forwards to; it stays null
		/// when the InternalConstructor overload is used, until a derived constructor assigns it.
		/// </summary>
		protected internal WLangage.Runtime.LiaisonInstance m_LiaisonInstance;
		
		
		/// <summary>
		/// The CLR runs this before the first instance or static member of the class is used, so
		/// the context number passed to AlloueInstance is always initialised by then.
		/// </summary>
		static cDAO_recordSet()
		{
			K2_HyperfileManagerContexte.InitContexte();
		}
		
		/// <summary>
		/// Allocates nothing, leaving m_LiaisonInstance null; cNet_Recordset chains here so that
		/// only its own runtime instance gets allocated, not a second one for the base class.
		/// </summary>
		protected internal cDAO_recordSet(WLangage.Runtime.InternalConstructor p)
		{
		}
		/// <summary>
		/// Wraps a runtime object that already exists instead of allocating a new one.
		/// </summary>
		protected internal cDAO_recordSet(WLangage.Runtime.LiaisonInstance p)
		{
			m_LiaisonInstance = p;
		}
		/// <summary>
		/// Each access is a round trip to the runtime member of the same name; the quoted string,
		/// not the C# property name, is what selects the member, so the two must stay in step.
		/// </summary>
		public string nomFichierDB {
			get
			{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				m_LiaisonInstance.GetMembreInstance("nomFichierDB");
				object retVal_get = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(string));
				// Convert.ChangeType turns a null result into null and converts other IConvertible
				// values to their string form, so a number held by the runtime comes back as text
				// such as "42".
				return (string)System.Convert.ChangeType(retVal_get, typeof(string));
			}
			set
			{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				// The value is staged as the single argument before SetMembreInstance, which reads
				// it from the staged list; calling SetMembreInstance without this AddParam would
				// hand it nothing.
				WLangage.Runtime.LiaisonInstance.AddParam(value);
				m_LiaisonInstance.SetMembreInstance("nomFichierDB");
			}
		}
		/// <summary>
		/// Typed as object because the runtime member's type is not fixed on the .NET side; callers
		/// must cast the result themselves.
		/// </summary>
		public object tblRecord {
			get
			{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				m_LiaisonInstance.GetMembreInstance("tblRecord");
				object retVal_get = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(object));
				return System.Convert.ChangeType(retVal_get, typeof(object));
			}
			set
			{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				WLangage.Runtime.LiaisonInstance.AddParam(value);
				m_LiaisonInstance.SetMembreInstance("tblRecord");
			}
		}
		
		/// <summary>
		/// The argument is staged before AlloueInstance so the runtime constructor receives it; it
		/// is ref because the runtime may change it, and the change is copied back afterwards.
		/// </summary>
		public cDAO_recordSet(ref object nomFichierDB)
		{
			WLangage.Runtime.LiaisonInstance.PrepareAppel();
			WLangage.Runtime.LiaisonInstance.AddParam(nomFichierDB);
			// Passing this links the new runtime object to the wrapper; the class name string must
			// match the runtime class exactly.
			m_LiaisonInstance = WLangage.Runtime.LiaisonInstance.AlloueInstance(K2_HyperfileManagerContexte.m_nContexte, "cDAO_recordSet", this);
			// Read back by index 0 because it was the first AddParam; indexes follow staging
			// order.
			nomFichierDB=(object)WLangage.Runtime.LiaisonInstance.pGetParam(0);
		}
		/// <summary>
		/// Same allocation with no staged arguments, so the runtime constructor runs without
		/// parameters.
		/// </summary>
		public cDAO_recordSet()
		{
			WLangage.Runtime.LiaisonInstance.PrepareAppel();
			m_LiaisonInstance = WLangage.Runtime.LiaisonInstance.AlloueInstance(K2_HyperfileManagerContexte.m_nContexte, "cDAO_recordSet", this);
		}
		/// <summary>
		/// Both arguments are ref: after the call, record and cle are replaced by whatever the
		/// runtime holds, so a caller's variables may change.
		/// </summary>
		public void ajouteRecordTableau(ref cDAO_record record, ref object cle)
		{
			WLangage.Runtime.LiaisonInstance.PrepareAppel();
			WLangage.Runtime.LiaisonInstance.AddParam(record);
			WLangage.Runtime.LiaisonInstance.AddParam(cle);
			// The 0 marks a call with no return value; every method here that returns something
			// passes 1 instead.
			m_LiaisonInstance.AppelMethodeInstance("ajouteRecordTableau", 0);
			// Direct casts, not ChangeType: if the runtime writes back a value of another type,
			// the cast throws InvalidCastException.
			record=(cDAO_record)WLangage.Runtime.LiaisonInstance.pGetParam(0);
			cle=(object)WLangage.Runtime.LiaisonInstance.pGetParam(1);
		}
		/// <summary>
		/// Forwards cle to the runtime method "supprimeRecordTableau" and copies it back
		/// afterwards.
		/// </summary>
		public void supprimeRecordTableau(ref object cle)
		{
			WLangage.Runtime.LiaisonInstance.PrepareAppel();
			WLangage.Runtime.LiaisonInstance.AddParam(cle);
			m_LiaisonInstance.AppelMethodeInstance("supprimeRecordTableau", 0);
			cle=(object)WLangage.Runtime.LiaisonInstance.pGetParam(0);
		}
		/// <summary>
		/// Calls the same runtime method with no argument staged; what the runtime does with a
		/// missing key is decided on its side.
		/// </summary>
		public void supprimeRecordTableau()
		{
			WLangage.Runtime.LiaisonInstance.PrepareAppel();
			m_LiaisonInstance.AppelMethodeInstance("supprimeRecordTableau", 0);
		}
	}
	/// <summary>
	/// Wrapper around the runtime class "cDAO_rubrique", built on the same handle and
	/// initialisation pattern as cDAO_recordSet.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class cDAO_rubrique  {
		protected internal WLangage.Runtime.LiaisonInstance m_LiaisonInstance;
		
		
		static cDAO_rubrique()
		{
			K2_HyperfileManagerContexte.InitContexte();
		}
		
		protected internal cDAO_rubrique(WLangage.Runtime.InternalConstructor p)
		{
		}
		protected internal cDAO_rubrique(WLangage.Runtime.LiaisonInstance p)
		{
			m_LiaisonInstance = p;
		}
		/// <summary>
		/// All four members, longueur included, are exposed as strings, so numeric values arrive
		/// converted to text by ChangeType.
		/// </summary>
		public string nom {
			get
			{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				m_LiaisonInstance.GetMembreInstance("nom");
				object retVal_get = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(string));
				return (string)System.Convert.ChangeType(retVal_get, typeof(string));
			}
			set
			{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				WLangage.Runtime.LiaisonInstance.AddParam(value);
				m_LiaisonInstance.SetMembreInstance("nom");
			}
		}
		public string valeurDefaut {
			get
			{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				m_LiaisonInstance.GetMembreInstance("valeurDefaut");
				object retVal_get = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(string));
				return (string)System.Convert.ChangeType(retVal_get, typeof(string));
			}
			set
			{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				WLangage.Runtime.LiaisonInstance.AddParam(value);
				m_LiaisonInstance.SetMembreInstance("valeurDefaut");
			}
		}
		public string type {
			get
			{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				m_LiaisonInstance.GetMembreInstance("type");
				object retVal_get = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(string));
				return (string)System.Convert.ChangeType(retVal_get, typeof(string));
			}
			set
			{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				WLangage.Runtime.LiaisonInstance.AddParam(value);
				m_LiaisonInstance.SetMembreInstance("type");
			}
		}
		public string longueur {
			get
			{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				m_LiaisonInstance.GetMembreInstance("longueur");
				object retVal_get = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(string));
				return (string)System.Convert.ChangeType(retVal_get, typeof(string));
			}
			set
			{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				WLangage.Runtime.LiaisonInstance.AddParam(value);
				m_LiaisonInstance.SetMembreInstance("longueur");
			}
		}
		
		/// <summary>
		/// Stages nomRubrik for the runtime constructor and copies it back after allocation, as in
		/// cDAO_recordSet.
		/// </summary>
		public cDAO_rubrique(ref object nomRubrik)
		{
			WLangage.Runtime.LiaisonInstance.PrepareAppel();
			WLangage.Runtime.LiaisonInstance.AddParam(nomRubrik);
			m_LiaisonInstance = WLangage.Runtime.LiaisonInstance.AlloueInstance(K2_HyperfileManagerContexte.m_nContexte, "cDAO_rubrique", this);
			nomRubrik=(object)WLangage.Runtime.LiaisonInstance.pGetParam(0);
		}
		public cDAO_rubrique()
		{
			WLangage.Runtime.LiaisonInstance.PrepareAppel();
			m_LiaisonInstance = WLangage.Runtime.LiaisonInstance.AlloueInstance(K2_HyperfileManagerContexte.m_nContexte, "cDAO_rubrique", this);
		}
		/// <summary>
		/// The triple "f" is the runtime method's real name and must be kept; the 1 marks that a
		/// result is expected.
		/// </summary>
		public object afffecteValDefautSelonType(ref object type)
		{
			WLangage.Runtime.LiaisonInstance.PrepareAppel();
			WLangage.Runtime.LiaisonInstance.AddParam(type);
			// With the flag at 1, the result is read afterwards through pGetReturnedValue; the ref
			// argument is copied back first, at index 0.
			m_LiaisonInstance.AppelMethodeInstance("afffecteValDefautSelonType", 1);
			type=(object)WLangage.Runtime.LiaisonInstance.pGetParam(0);
			object retVal_afffecteValDefautSelonType = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(object));
			return System.Convert.ChangeType(retVal_afffecteValDefautSelonType, typeof(object));
		}
		/// <summary>
		/// Same runtime method called with no staged argument.
		/// </summary>
		public object afffecteValDefautSelonType()
		{
			WLangage.Runtime.LiaisonInstance.PrepareAppel();
			m_LiaisonInstance.AppelMethodeInstance("afffecteValDefautSelonType", 1);
			object retVal_afffecteValDefautSelonType = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(object));
			return System.Convert.ChangeType(retVal_afffecteValDefautSelonType, typeof(object));
		}
		/// <summary>
		/// Stages nomTable, calls the runtime method by name and converts its result to string; a
		/// null result comes back as null.
		/// </summary>
		public string scriptSqlCreationRubPostgre(ref object nomTable)
		{
			WLangage.Runtime.LiaisonInstance.PrepareAppel();
			WLangage.Runtime.LiaisonInstance.AddParam(nomTable);
			m_LiaisonInstance.AppelMethodeInstance("scriptSqlCreationRubPostgre", 1);
			nomTable=(object)WLangage.Runtime.LiaisonInstance.pGetParam(0);
			object retVal_scriptSqlCreationRubPostgre = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(string));
			return (string)System.Convert.ChangeType(retVal_scriptSqlCreationRubPostgre, typeof(string));
		}
		/// <summary>
		/// Static methods have no handle, so they go through AppelMethodeStatique with the context
		/// number.
		/// </summary>
		public static object valDefautChamSelonType(ref object type)
		{
			WLangage.Runtime.LiaisonInstance.PrepareAppel();
			WLangage.Runtime.LiaisonInstance.AddParam(type);
			// The method is chosen by these numeric arguments, not by a name, so renaming the C#
			// method does not change what is called.
			WLangage.Runtime.LiaisonInstance.AppelMethodeStatique(K2_HyperfileManagerContexte.m_nContexte, 1952943049099739862, 458752, 1);
			type=(object)WLangage.Runtime.LiaisonInstance.pGetParam(0);
			object retVal_valDefautChamSelonType = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(object));
			return System.Convert.ChangeType(retVal_valDefautChamSelonType, typeof(object));
		}
		/// <summary>
		/// Same static pattern as valDefautChamSelonType, with its own numeric identifier; type is
		/// copied back and the result converted to string.
		/// </summary>
		public static string getNomTypeSelonTypeHFSQL(ref object type)
		{
			WLangage.Runtime.LiaisonInstance.PrepareAppel();
			WLangage.Runtime.LiaisonInstance.AddParam(type);
			WLangage.Runtime.LiaisonInstance.AppelMethodeStatique(K2_HyperfileManagerContexte.m_nContexte, 1952944393424554273, 458752, 1);
			type=(object)WLangage.Runtime.LiaisonInstance.pGetParam(0);
			object retVal_getNomTypeSelonTypeHFSQL = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(string));
			return (string)System.Convert.ChangeType(retVal_getNomTypeSelonTypeHFSQL, typeof(string));
		}
	}
	/// <summary>
	/// Wrapper around the runtime class "cDAO_Utilisateur": string members, three rights objects,
	/// two protected members and virtual operations that each return the runtime's bool result.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class cDAO_Utilisateur  {
		protected internal WLangage.Runtime.LiaisonInstance m_LiaisonInstance;
		
		static cDAO_Utilisateur()
		{
			K2_HyperfileManagerContexte.InitContexte();
		}
		
		protected internal cDAO_Utilisateur(WLangage.Runtime.InternalConstructor p)
		{
		}
		protected internal cDAO_Utilisateur(WLangage.Runtime.LiaisonInstance p)
		{
			m_LiaisonInstance = p;
		}
		public string m_sLogin {
			get
			{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				m_LiaisonInstance.GetMembreInstance("m_sLogin");
				object retVal_get = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(string));
				return (string)System.Convert.ChangeType(retVal_get, typeof(string));
			}
			set
			{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				WLangage.Runtime.LiaisonInstance.AddParam(value);
				m_LiaisonInstance.SetMembreInstance("m_sLogin");
			}
		}
		public string m_sNomComplet {
			get
			{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				m_LiaisonInstance.GetMembreInstance("m_sNomComplet");
				object retVal_get = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(string));
				return (string)System.Convert.ChangeType(retVal_get, typeof(string));
			}
			set
			{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				WLangage.Runtime.LiaisonInstance.AddParam(value);
				m_LiaisonInstance.SetMembreInstance("m_sNomComplet");
			}
		}
		public string m_sEmail {
			get
			{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				m_LiaisonInstance.GetMembreInstance("m_sEmail");
				object retVal_get = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(string));
				return (string)System.Convert.ChangeType(retVal_get, typeof(string));
			}
			set
			{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				WLangage.Runtime.LiaisonInstance.AddParam(value);
				m_LiaisonInstance.SetMembreInstance("m_sEmail");
			}
		}
		public string m_sTelephone {
			get
			{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				m_LiaisonInstance.GetMembreInstance("m_sTelephone");
				object retVal_get = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(string));
				return (string)System.Convert.ChangeType(retVal_get, typeof(string));
			}
			set
			{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				WLangage.Runtime.LiaisonInstance.AddParam(value);
				m_LiaisonInstance.SetMembreInstance("m_sTelephone");
			}
		}
		/// <summary>
		/// Reads and writes go to the runtime member; ChangeType returns a non-IConvertible object
		/// unchanged only when its runtime type is exactly cDAO_DROITS_Base, and null as null.
		/// </summary>
		public cDAO_DROITS_Base m_clDroitsBase {
			get
			{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				m_LiaisonInstance.GetMembreInstance("m_clDroitsBase");
				object retVal_get = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(cDAO_DROITS_Base));
				return (cDAO_DROITS_Base)System.Convert.ChangeType(retVal_get, typeof(cDAO_DROITS_Base));
			}
			set
			{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				WLangage.Runtime.LiaisonInstance.AddParam(value);
				m_LiaisonInstance.SetMembreInstance("m_clDroitsBase");
			}
		}
		public cDAO_DROITS_Fichier m_clDroitsFichier {
			get
			{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				m_LiaisonInstance.GetMembreInstance("m_clDroitsFichier");
				object retVal_get = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(cDAO_DROITS_Fichier));
				return (cDAO_DROITS_Fichier)System.Convert.ChangeType(retVal_get, typeof(cDAO_DROITS_Fichier));
			}
			set
			{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				WLangage.Runtime.LiaisonInstance.AddParam(value);
				m_LiaisonInstance.SetMembreInstance("m_clDroitsFichier");
			}
		}
		public cDAO_DROITS_Serveur m_clDroitsServeur {
			get
			{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				m_LiaisonInstance.GetMembreInstance("m_clDroitsServeur");
				object retVal_get = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(cDAO_DROITS_Serveur));
				return (cDAO_DROITS_Serveur)System.Convert.ChangeType(retVal_get, typeof(cDAO_DROITS_Serveur));
			}
			set
			{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				WLangage.Runtime.LiaisonInstance.AddParam(value);
				m_LiaisonInstance.SetMembreInstance("m_clDroitsServeur");
			}
		}
		/// <summary>
		/// Protected, so only subclasses can reach it in C#, yet each access still goes to the
		/// runtime member.
		/// </summary>
		protected string m_sMotDePasse {
			get
			{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				m_LiaisonInstance.GetMembreInstance("m_sMotDePasse");
				object retVal_get = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(string));
				return (string)System.Convert.ChangeType(retVal_get, typeof(string));
			}
			set
			{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				WLangage.Runtime.LiaisonInstance.AddParam(value);
				m_LiaisonInstance.SetMembreInstance("m_sMotDePasse");
			}
		}
		/// <summary>
		/// Like the other members it round-trips to the runtime, converted with ChangeType to bool.
		/// </summary>
		protected bool m_bCompteActif {
			get
			{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				m_LiaisonInstance.GetMembreInstance("m_bCompteActif");
				object retVal_get = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(bool));
				// For bool, ChangeType throws if the runtime returns null; an integer becomes
				// false when 0 and true otherwise, so a returned 5 reads as true.
				return (bool)System.Convert.ChangeType(retVal_get, typeof(bool));
			}
			set
			{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				WLangage.Runtime.LiaisonInstance.AddParam(value);
				m_LiaisonInstance.SetMembreInstance("m_bCompteActif");
			}
		}
		
		/// <summary>
		/// The only public constructor, allocating the runtime object with no arguments.
		/// </summary>
		public cDAO_Utilisateur()
		{
			WLangage.Runtime.LiaisonInstance.PrepareAppel();
			m_LiaisonInstance = WLangage.Runtime.LiaisonInstance.AlloueInstance(K2_HyperfileManagerContexte.m_nContexte, "cDAO_Utilisateur", this);
		}
		/// <summary>
		/// Virtual: an override in a C# subclass replaces this wrapper for C# callers; the value
		/// returned is whatever the runtime method reports.
		/// </summary>
		public virtual bool HAjouteUtilisateur()
		{
			WLangage.Runtime.LiaisonInstance.PrepareAppel();
			m_LiaisonInstance.AppelMethodeInstance("HAjouteUtilisateur", 1);
			object retVal_HAjouteUtilisateur = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(bool));
			return (bool)System.Convert.ChangeType(retVal_HAjouteUtilisateur, typeof(bool));
		}
		/// <summary>
		/// The value is staged as argument 0 and copied back into motDePasse after the call, so the
		/// caller's variable holds whatever the runtime left there.
		/// </summary>
		public bool setMotDePasse(ref object motDePasse)
		{
			WLangage.Runtime.LiaisonInstance.PrepareAppel();
			WLangage.Runtime.LiaisonInstance.AddParam(motDePasse);
			m_LiaisonInstance.AppelMethodeInstance("setMotDePasse", 1);
			motDePasse=(object)WLangage.Runtime.LiaisonInstance.pGetParam(0);
			object retVal_setMotDePasse = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(bool));
			return (bool)System.Convert.ChangeType(retVal_setMotDePasse, typeof(bool));
		}
		/// <summary>
		/// The quoted name contains accented letters; it must match the runtime method's spelling
		/// exactly, since it is the only link to it.
		/// </summary>
		public virtual bool HModifieDroitBaseDeDonnées(ref object nomBase)
		{
			WLangage.Runtime.LiaisonInstance.PrepareAppel();
			WLangage.Runtime.LiaisonInstance.AddParam(nomBase);
			// Flag 1 because a bool is read back afterwards.
			m_LiaisonInstance.AppelMethodeInstance("HModifieDroitBaseDeDonnées", 1);
			nomBase=(object)WLangage.Runtime.LiaisonInstance.pGetParam(0);
			object retVal_HModifieDroitBaseDeDonnées = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(bool));
			return (bool)System.Convert.ChangeType(retVal_HModifieDroitBaseDeDonnées, typeof(bool));
		}
		public virtual bool HModifieDroitServeur()
		{
			WLangage.Runtime.LiaisonInstance.PrepareAppel();
			m_LiaisonInstance.AppelMethodeInstance("HModifieDroitServeur", 1);
			object retVal_HModifieDroitServeur = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(bool));
			return (bool)System.Convert.ChangeType(retVal_HModifieDroitServeur, typeof(bool));
		}
		/// <summary>
		/// nomBase and nomFIchier are staged in that order and read back by indexes 0 and 1,
		/// keeping the runtime's positional order.
		/// </summary>
		public virtual bool HModifieDroitFichier(ref object nomBase, ref object nomFIchier)
		{
			WLangage.Runtime.LiaisonInstance.PrepareAppel();
			WLangage.Runtime.LiaisonInstance.AddParam(nomBase);
			WLangage.Runtime.LiaisonInstance.AddParam(nomFIchier);
			m_LiaisonInstance.AppelMethodeInstance("HModifieDroitFichier", 1);
			nomBase=(object)WLangage.Runtime.LiaisonInstance.pGetParam(0);
			nomFIchier=(object)WLangage.Runtime.LiaisonInstance.pGetParam(1);
			object retVal_HModifieDroitFichier = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(bool));
			return (bool)System.Convert.ChangeType(retVal_HModifieDroitFichier, typeof(bool));
		}
		/// <summary>
		/// No result is read, so the flag is 0, and nothing here tells the caller whether the
		/// change took effect.
		/// </summary>
		public virtual void HDonneDroitsAdministrateur()
		{
			WLangage.Runtime.LiaisonInstance.PrepareAppel();
			m_LiaisonInstance.AppelMethodeInstance("HDonneDroitsAdministrateur", 0);
		}
		public virtual void HDonneDroitsLectureSeule()
		{
			WLangage.Runtime.LiaisonInstance.PrepareAppel();
			m_LiaisonInstance.AppelMethodeInstance("HDonneDroitsLectureSeule", 0);
		}
		public virtual bool HModifieUtilisateur()
		{
			WLangage.Runtime.LiaisonInstance.PrepareAppel();
			m_LiaisonInstance.AppelMethodeInstance("HModifieUtilisateur", 1);
			object retVal_HModifieUtilisateur = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(bool));
			return (bool)System.Convert.ChangeType(retVal_HModifieUtilisateur, typeof(bool));
		}
		/// <summary>
		/// The runtime's bool is the only output; these list calls stage no arguments and give the
		/// wrapper no list back.
		/// </summary>
		public virtual bool HListeUtilisateur()
		{
			WLangage.Runtime.LiaisonInstance.PrepareAppel();
			m_LiaisonInstance.AppelMethodeInstance("HListeUtilisateur", 1);
			object retVal_HListeUtilisateur = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(bool));
			return (bool)System.Convert.ChangeType(retVal_HListeUtilisateur, typeof(bool));
		}
		public virtual bool HListeBaseDeDonnées()
		{
			WLangage.Runtime.LiaisonInstance.PrepareAppel();
			m_LiaisonInstance.AppelMethodeInstance("HListeBaseDeDonnées", 1);
			object retVal_HListeBaseDeDonnées = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(bool));
			return (bool)System.Convert.ChangeType(retVal_HListeBaseDeDonnées, typeof(bool));
		}
		public virtual bool HListeUtilisateurConnecté()
		{
			WLangage.Runtime.LiaisonInstance.PrepareAppel();
			m_LiaisonInstance.AppelMethodeInstance("HListeUtilisateurConnecté", 1);
			object retVal_HListeUtilisateurConnecté = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(bool));
			return (bool)System.Convert.ChangeType(retVal_HListeUtilisateurConnecté, typeof(bool));
		}
		/// <summary>
		/// Runs on whatever data the runtime object currently holds, so members such as m_sLogin
		/// need to be set first.
		/// </summary>
		public virtual bool HSupprimeUtilisateur()
		{
			WLangage.Runtime.LiaisonInstance.PrepareAppel();
			m_LiaisonInstance.AppelMethodeInstance("HSupprimeUtilisateur", 1);
			object retVal_HSupprimeUtilisateur = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(bool));
			return (bool)System.Convert.ChangeType(retVal_HSupprimeUtilisateur, typeof(bool));
		}
	}
	/// <summary>
	/// Wrapper around the runtime class "cHyperfileManager", holding one instance handle plus a
	/// static member shared across the context.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class cHyperfileManager  {
		protected internal WLangage.Runtime.LiaisonInstance m_LiaisonInstance;
		
		
		static cHyperfileManager()
		{
			K2_HyperfileManagerContexte.InitContexte();
		}
		
		protected internal cHyperfileManager(WLangage.Runtime.InternalConstructor p)
		{
		}
		protected internal cHyperfileManager(WLangage.Runtime.LiaisonInstance p)
		{
			m_LiaisonInstance = p;
		}
		/// <summary>
		/// Static: read and written by class name through GetMembreStatique and SetMembreStatique,
		/// so every cHyperfileManager in the context sees the same value.
		/// </summary>
		public static cDAO_Connecteur_BaseHF cHFSQL {
			get
			{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				// ChangeType keeps the result only if its runtime type is exactly
				// cDAO_Connecteur_BaseHF, or null.
				WLangage.Runtime.LiaisonInstance.GetMembreStatique(K2_HyperfileManagerContexte.m_nContexte, "cHyperfileManager", "cHFSQL");
				object retVal_get = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(cDAO_Connecteur_BaseHF));
				return (cDAO_Connecteur_BaseHF)System.Convert.ChangeType(retVal_get, typeof(cDAO_Connecteur_BaseHF));
			}
			set
			{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				WLangage.Runtime.LiaisonInstance.AddParam(value);
				WLangage.Runtime.LiaisonInstance.SetMembreStatique(K2_HyperfileManagerContexte.m_nContexte, "cHyperfileManager", "cHFSQL");
			}
		}
		
		/// <summary>
		/// Allocates the runtime object with no arguments; the instance methods below forward to
		/// it.
		/// </summary>
		public cHyperfileManager()
		{
			WLangage.Runtime.LiaisonInstance.PrepareAppel();
			m_LiaisonInstance = WLangage.Runtime.LiaisonInstance.AlloueInstance(K2_HyperfileManagerContexte.m_nContexte, "cHyperfileManager", this);
		}
		/// <summary>
		/// The three overloads call the same runtime method, differing only in how many arguments
		/// are staged; ones not staged are left for the runtime to supply.
		/// </summary>
		public bool Net_connecterBase(ref string sNomUser, ref string sMotDePasseUser, ref string sAdresseServeur)
		{
			WLangage.Runtime.LiaisonInstance.PrepareAppel();
			WLangage.Runtime.LiaisonInstance.AddParam(sNomUser);
			WLangage.Runtime.LiaisonInstance.AddParam(sMotDePasseUser);
			WLangage.Runtime.LiaisonInstance.AddParam(sAdresseServeur);
			m_LiaisonInstance.AppelMethodeInstance("Net_connecterBase", 1);
			// All three strings are ref and overwritten after the call, including the password, so
			// the caller's copies reflect any change the runtime made.
			sNomUser=(string)WLangage.Runtime.LiaisonInstance.pGetParam(0);
			sMotDePasseUser=(string)WLangage.Runtime.LiaisonInstance.pGetParam(1);
			sAdresseServeur=(string)WLangage.Runtime.LiaisonInstance.pGetParam(2);
			object retVal_Net_connecterBase = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(bool));
			return (bool)System.Convert.ChangeType(retVal_Net_connecterBase, typeof(bool));
		}
		/// <summary>
		/// Adds the database name as a fourth argument at index 3.
		/// </summary>
		public bool Net_connecterBase(ref string sNomUser, ref string sMotDePasseUser, ref string sAdresseServeur, ref string sNomBase)
		{
			WLangage.Runtime.LiaisonInstance.PrepareAppel();
			WLangage.Runtime.LiaisonInstance.AddParam(sNomUser);
			WLangage.Runtime.LiaisonInstance.AddParam(sMotDePasseUser);
			WLangage.Runtime.LiaisonInstance.AddParam(sAdresseServeur);
			WLangage.Runtime.LiaisonInstance.AddParam(sNomBase);
			m_LiaisonInstance.AppelMethodeInstance("Net_connecterBase", 1);
			sNomUser=(string)WLangage.Runtime.LiaisonInstance.pGetParam(0);
			sMotDePasseUser=(string)WLangage.Runtime.LiaisonInstance.pGetParam(1);
			sAdresseServeur=(string)WLangage.Runtime.LiaisonInstance.pGetParam(2);
			sNomBase=(string)WLangage.Runtime.LiaisonInstance.pGetParam(3);
			object retVal_Net_connecterBase = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(bool));
			return (bool)System.Convert.ChangeType(retVal_Net_connecterBase, typeof(bool));
		}
		/// <summary>
		/// The port is staged as the fifth argument.
		/// </summary>
		public bool Net_connecterBase(ref string sNomUser, ref string sMotDePasseUser, ref string sAdresseServeur, ref string sNomBase, ref int nPort)
		{
			WLangage.Runtime.LiaisonInstance.PrepareAppel();
			WLangage.Runtime.LiaisonInstance.AddParam(sNomUser);
			WLangage.Runtime.LiaisonInstance.AddParam(sMotDePasseUser);
			WLangage.Runtime.LiaisonInstance.AddParam(sAdresseServeur);
			WLangage.Runtime.LiaisonInstance.AddParam(sNomBase);
			WLangage.Runtime.LiaisonInstance.AddParam(nPort);
			m_LiaisonInstance.AppelMethodeInstance("Net_connecterBase", 1);
			sNomUser=(string)WLangage.Runtime.LiaisonInstance.pGetParam(0);
			sMotDePasseUser=(string)WLangage.Runtime.LiaisonInstance.pGetParam(1);
			sAdresseServeur=(string)WLangage.Runtime.LiaisonInstance.pGetParam(2);
			sNomBase=(string)WLangage.Runtime.LiaisonInstance.pGetParam(3);
			// Unboxing cast: it succeeds only if the runtime writes back a boxed int, and throws
			// on any other type.
			nPort=(int)WLangage.Runtime.LiaisonInstance.pGetParam(4);
			object retVal_Net_connecterBase = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(bool));
			return (bool)System.Convert.ChangeType(retVal_Net_connecterBase, typeof(bool));
		}
		/// <summary>
		/// Forwards to "Net_ExecuteRequeteSQL", a different runtime method from
		/// Net_HExécuteRequêteSQL below, even though both take one SQL string and return bool.
		/// </summary>
		public bool Net_ExecuteRequeteSQL(ref string txtSQL)
		{
			WLangage.Runtime.LiaisonInstance.PrepareAppel();
			WLangage.Runtime.LiaisonInstance.AddParam(txtSQL);
			m_LiaisonInstance.AppelMethodeInstance("Net_ExecuteRequeteSQL", 1);
			txtSQL=(string)WLangage.Runtime.LiaisonInstance.pGetParam(0);
			object retVal_Net_ExecuteRequeteSQL = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(bool));
			return (bool)System.Convert.ChangeType(retVal_Net_ExecuteRequeteSQL, typeof(bool));
		}
		/// <summary>
		/// The accented name selects its own runtime method.
		/// </summary>
		public bool Net_HExécuteRequêteSQL(ref string sTxtSQL)
		{
			WLangage.Runtime.LiaisonInstance.PrepareAppel();
			WLangage.Runtime.LiaisonInstance.AddParam(sTxtSQL);
			m_LiaisonInstance.AppelMethodeInstance("Net_HExécuteRequêteSQL", 1);
			sTxtSQL=(string)WLangage.Runtime.LiaisonInstance.pGetParam(0);
			object retVal_Net_HExécuteRequêteSQL = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(bool));
			return (bool)System.Convert.ChangeType(retVal_Net_HExécuteRequêteSQL, typeof(bool));
		}
		/// <summary>
		/// Returns a wrapper for the runtime record set; ChangeType gives it back only when its
		/// type is exactly cDAO_recordSet, or null when the runtime returns none.
		/// </summary>
		public virtual cDAO_recordSet NET_HExécuteRequêteSQL_retourRecordSet(ref string txtSQL)
		{
			WLangage.Runtime.LiaisonInstance.PrepareAppel();
			WLangage.Runtime.LiaisonInstance.AddParam(txtSQL);
			m_LiaisonInstance.AppelMethodeInstance("NET_HExécuteRequêteSQL_retourRecordSet", 1);
			txtSQL=(string)WLangage.Runtime.LiaisonInstance.pGetParam(0);
			object retVal_NET_HExécuteRequêteSQL_retourRecordSet = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(cDAO_recordSet));
			return (cDAO_recordSet)System.Convert.ChangeType(retVal_NET_HExécuteRequêteSQL_retourRecordSet, typeof(cDAO_recordSet));
		}
		/// <summary>
		/// bReinit goes in as argument 0 and comes back by unboxing, which expects a boxed bool.
		/// </summary>
		public bool Net_ChargeStructureBase(ref bool bReinit)
		{
			WLangage.Runtime.LiaisonInstance.PrepareAppel();
			WLangage.Runtime.LiaisonInstance.AddParam(bReinit);
			m_LiaisonInstance.AppelMethodeInstance("Net_ChargeStructureBase", 1);
			bReinit=(bool)WLangage.Runtime.LiaisonInstance.pGetParam(0);
			object retVal_Net_ChargeStructureBase = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(bool));
			return (bool)System.Convert.ChangeType(retVal_Net_ChargeStructureBase, typeof(bool));
		}
		/// <summary>
		/// Same call shape as the record-set variant, but the result is converted to string.
		/// </summary>
		public virtual string NET_HExécuteRequêteSQL_retourJson(ref string txtSQL)
		{
			WLangage.Runtime.LiaisonInstance.PrepareAppel();
			WLangage.Runtime.LiaisonInstance.AddParam(txtSQL);
			m_LiaisonInstance.AppelMethodeInstance("NET_HExécuteRequêteSQL_retourJson", 1);
			txtSQL=(string)WLangage.Runtime.LiaisonInstance.pGetParam(0);
			object retVal_NET_HExécuteRequêteSQL_retourJson = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(string));
			return (string)System.Convert.ChangeType(retVal_NET_HExécuteRequêteSQL_retourJson, typeof(string));
		}
		/// <summary>
		/// Static, so it needs no cHyperfileManager instance; the runtime method is chosen by the
		/// numeric arguments.
		/// </summary>
		public static bool Net_ConnexionOuverte()
		{
			WLangage.Runtime.LiaisonInstance.PrepareAppel();
			WLangage.Runtime.LiaisonInstance.AppelMethodeStatique(K2_HyperfileManagerContexte.m_nContexte, 1331110394822344542, 458752, 1);
			object retVal_Net_ConnexionOuverte = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(bool));
			return (bool)System.Convert.ChangeType(retVal_Net_ConnexionOuverte, typeof(bool));
		}
		/// <summary>
		/// Same static pattern, converting the result to string, so a null result comes back as
		/// null.
		/// </summary>
		public static string Net_GetDatabaseName()
		{
			WLangage.Runtime.LiaisonInstance.PrepareAppel();
			WLangage.Runtime.LiaisonInstance.AppelMethodeStatique(K2_HyperfileManagerContexte.m_nContexte, 1331110918808411102, 458752, 1);
			object retVal_Net_GetDatabaseName = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(string));
			return (string)System.Convert.ChangeType(retVal_Net_GetDatabaseName, typeof(string));
		}
	}
	/// <summary>
	/// Wrapper around the runtime class "cNet_Recordset"; it inherits the cDAO_recordSet properties
	/// and methods, which forward through the handle set here.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class cNet_Recordset :  cDAO_recordSet {
		
		protected internal cNet_Recordset(WLangage.Runtime.InternalConstructor p) : base (p)
		{
		}
		protected internal cNet_Recordset(WLangage.Runtime.LiaisonInstance p) : base (p)
		{
		}
		/// <summary>
		/// Chaining to the InternalConstructor overload stops the base from allocating a
		/// "cDAO_recordSet" runtime object, so the only one made is the one below.
		/// </summary>
		public cNet_Recordset() : base((WLangage.Runtime.InternalConstructor)null)
		{
			WLangage.Runtime.LiaisonInstance.PrepareAppel();
			// Assigns the inherited handle; until this line it is null.
			m_LiaisonInstance = WLangage.Runtime.LiaisonInstance.AlloueInstance(K2_HyperfileManagerContexte.m_nContexte, "cNet_Recordset", this);
		}
	}
}
