/*
 * Exposes a WLangage connector class to .NET as a thin proxy that keeps all of its state on the
 * runtime side. Every property and method forwards to the runtime member with the same name on the
 * instance held in m_LiaisonInstance. Each call runs in a fixed order:
 * LiaisonInstance.PrepareAppel opens the call, AddParam queues arguments left to right, the
 * instance call runs, pGetParam reads each ref argument back by the same zero-based position, and
 * pGetReturnedValue fetches the result. Connection settings are read and written through the
 * properties, so every get or set is its own round trip to the runtime.
 */
using System;
using System.Runtime.InteropServices;
using WLangage.Runtime;
namespace WL
{
    /// <summary>
    /// Declares no fields of its own, so every value a caller sees comes from the runtime instance
    /// through the inherited binding. ComVisible(false) keeps the class out of COM type libraries.
    /// The CRUD members override those of cDAO_CRUD_Interface and forward in the same way as
    /// everything else.
    /// </summary>
    [ComVisible(false)]
    public class cDAO_Connecteur_BaseHF : cDAO_CRUD_Interface
    {
        //---------------------------------------------------------------------
        // Constructeur appelé par Liaison
        protected internal cDAO_Connecteur_BaseHF(InternalConstructor p) : base(p)
        {
        }

        //---------------------------------------------------------------------
        // Constructeur appelé par Liaison sur l'héritage
        protected internal cDAO_Connecteur_BaseHF(LiaisonInstance p) : base(p)
        {
        }

        //---------------------------------------------------------------------
        // Propriétés
        public String nomConnecteur
        {
         // Getters share one pattern. The member is read by name on the runtime instance,
         // pGetReturnedValue is asked for the declared type, and Convert.ChangeType coerces the
         // result. A convertible value of another type therefore arrives in this type: an integer
         // 42, for example, becomes "42" for a string property.
         get
            {
            // Every member of this class opens with this call, before any AddParam or access to
            // the runtime instance.
            LiaisonInstance.PrepareAppel();
            // This string names the runtime member. Renaming the C# property leaves the string
            // unchanged, so the same runtime member is still read.
            m_LiaisonInstance.GetMembreInstance("nomConnecteur");
                Object objReturn = LiaisonInstance.pGetReturnedValue(typeof(string));
                return (string) Convert.ChangeType(objReturn, typeof(string));
            }
         // Setters queue the new value as the only parameter and then write the named member. The
         // assignment lands on the runtime instance, and a later get reads it back from there, not
         // from a .NET field.
         set
         {
            LiaisonInstance.PrepareAppel();
            // The value must be queued before SetMembreInstance, which consumes the queued
            // parameter.
            LiaisonInstance.AddParam(value);
            m_LiaisonInstance.SetMembreInstance("nomConnecteur");
            }
        }
        /// <summary>
        /// cheminConfigIni, adresseServeur, TypeServeur, nomUtilisateur, motDePasseBase, nomBase
        /// and the other plain string properties repeat the nomConnecteur round trip with only the
        /// member name changed. For strings, ChangeType passes null through as null.
        /// </summary>
        public String cheminConfigIni
        {
         get
            {
            LiaisonInstance.PrepareAppel();
            m_LiaisonInstance.GetMembreInstance("cheminConfigIni");
                Object objReturn = LiaisonInstance.pGetReturnedValue(typeof(string));
                return (string) Convert.ChangeType(objReturn, typeof(string));
            }
         set
         {
            LiaisonInstance.PrepareAppel();
            LiaisonInstance.AddParam(value);
            m_LiaisonInstance.SetMembreInstance("cheminConfigIni");
            }
        }
        public String adresseServeur
        {
         get
            {
            LiaisonInstance.PrepareAppel();
            m_LiaisonInstance.GetMembreInstance("adresseServeur");
                Object objReturn = LiaisonInstance.pGetReturnedValue(typeof(string));
                return (string) Convert.ChangeType(objReturn, typeof(string));
            }
         set
         {
            LiaisonInstance.PrepareAppel();
            LiaisonInstance.AddParam(value);
            m_LiaisonInstance.SetMembreInstance("adresseServeur");
            }
        }
        public String TypeServeur
        {
         get
            {
            LiaisonInstance.PrepareAppel();
            m_LiaisonInstance.GetMembreInstance("TypeServeur");
                Object objReturn = LiaisonInstance.pGetReturnedValue(typeof(string));
                return (string) Convert.ChangeType(objReturn, typeof(string));
            }
         set
         {
            LiaisonInstance.PrepareAppel();
            LiaisonInstance.AddParam(value);
            m_LiaisonInstance.SetMembreInstance("TypeServeur");
            }
        }
        public String nomUtilisateur
        {
         get
            {
            LiaisonInstance.PrepareAppel();
            m_LiaisonInstance.GetMembreInstance("nomUtilisateur");
                Object objReturn = LiaisonInstance.pGetReturnedValue(typeof(string));
                return (string) Convert.ChangeType(objReturn, typeof(string));
            }
         set
         {
            LiaisonInstance.PrepareAppel();
            LiaisonInstance.AddParam(value);
            m_LiaisonInstance.SetMembreInstance("nomUtilisateur");
            }
        }
        public String motDePasseBase
        {
         get
            {
            LiaisonInstance.PrepareAppel();
            m_LiaisonInstance.GetMembreInstance("motDePasseBase");
                Object objReturn = LiaisonInstance.pGetReturnedValue(typeof(string));
                return (string) Convert.ChangeType(objReturn, typeof(string));
            }
         set
         {
            LiaisonInstance.PrepareAppel();
            LiaisonInstance.AddParam(value);
            m_LiaisonInstance.SetMembreInstance("motDePasseBase");
            }
        }
        public String nomBase
        {
         get
            {
            LiaisonInstance.PrepareAppel();
            m_LiaisonInstance.GetMembreInstance("nomBase");
                Object objReturn = LiaisonInstance.pGetReturnedValue(typeof(string));
                return (string) Convert.ChangeType(objReturn, typeof(string));
            }
         set
         {
            LiaisonInstance.PrepareAppel();
            LiaisonInstance.AddParam(value);
            m_LiaisonInstance.SetMembreInstance("nomBase");
            }
        }
        /// <summary>
        /// Declared as a string, not a number, so the port is passed as text, for example "1234",
        /// and this class never checks that it is numeric.
        /// </summary>
        public String numPort
        {
         get
            {
            LiaisonInstance.PrepareAppel();
            m_LiaisonInstance.GetMembreInstance("numPort");
                Object objReturn = LiaisonInstance.pGetReturnedValue(typeof(string));
                return (string) Convert.ChangeType(objReturn, typeof(string));
            }
         set
         {
            LiaisonInstance.PrepareAppel();
            LiaisonInstance.AddParam(value);
            m_LiaisonInstance.SetMembreInstance("numPort");
            }
        }
        /// <summary>
        /// The Int32 conversion turns a convertible runtime value into an int, so a long 3 becomes
        /// 3. It throws InvalidCastException on null and OverflowException for a value such as
        /// 3000000000, which is outside the Int32 range.
        /// </summary>
        public Int32 numConnexionSQLConnect
        {
         get
            {
            LiaisonInstance.PrepareAppel();
            m_LiaisonInstance.GetMembreInstance("numConnexionSQLConnect");
                Object objReturn = LiaisonInstance.pGetReturnedValue(typeof(Int32));
                return (Int32) Convert.ChangeType(objReturn, typeof(Int32));
            }
         set
         {
            LiaisonInstance.PrepareAppel();
            LiaisonInstance.AddParam(value);
            m_LiaisonInstance.SetMembreInstance("numConnexionSQLConnect");
            }
        }
        /// <summary>
        /// Typed as Object, so ChangeType to Object returns the runtime value unchanged and the
        /// caller has to know its actual type.
        /// </summary>
        public Object connexion
        {
         get
            {
            LiaisonInstance.PrepareAppel();
            m_LiaisonInstance.GetMembreInstance("connexion");
                Object objReturn = LiaisonInstance.pGetReturnedValue(typeof(Object));
                return (Object) Convert.ChangeType(objReturn, typeof(Object));
            }
         set
         {
            LiaisonInstance.PrepareAppel();
            LiaisonInstance.AddParam(value);
            m_LiaisonInstance.SetMembreInstance("connexion");
            }
        }
        /// <summary>
        /// Converting to Boolean maps a numeric 0 to false and any other number to true. A string
        /// must read "True" or "False", in any case, or FormatException is thrown. A null result
        /// throws InvalidCastException.
        /// </summary>
        public Boolean connexionOuverte
        {
         get
            {
            LiaisonInstance.PrepareAppel();
            m_LiaisonInstance.GetMembreInstance("connexionOuverte");
                Object objReturn = LiaisonInstance.pGetReturnedValue(typeof(Boolean));
                return (Boolean) Convert.ChangeType(objReturn, typeof(Boolean));
            }
         set
         {
            LiaisonInstance.PrepareAppel();
            LiaisonInstance.AddParam(value);
            m_LiaisonInstance.SetMembreInstance("connexionOuverte");
            }
        }
        public String extensionFichiersDB
        {
         get
            {
            LiaisonInstance.PrepareAppel();
            m_LiaisonInstance.GetMembreInstance("extensionFichiersDB");
                Object objReturn = LiaisonInstance.pGetReturnedValue(typeof(string));
                return (string) Convert.ChangeType(objReturn, typeof(string));
            }
         set
         {
            LiaisonInstance.PrepareAppel();
            LiaisonInstance.AddParam(value);
            m_LiaisonInstance.SetMembreInstance("extensionFichiersDB");
            }
        }
        public String repertoireFichiersDB
        {
         get
            {
            LiaisonInstance.PrepareAppel();
            m_LiaisonInstance.GetMembreInstance("repertoireFichiersDB");
                Object objReturn = LiaisonInstance.pGetReturnedValue(typeof(string));
                return (string) Convert.ChangeType(objReturn, typeof(string));
            }
         set
         {
            LiaisonInstance.PrepareAppel();
            LiaisonInstance.AddParam(value);
            m_LiaisonInstance.SetMembreInstance("repertoireFichiersDB");
            }
        }
        public String cheminWDD
        {
         get
            {
            LiaisonInstance.PrepareAppel();
            m_LiaisonInstance.GetMembreInstance("cheminWDD");
                Object objReturn = LiaisonInstance.pGetReturnedValue(typeof(string));
                return (string) Convert.ChangeType(objReturn, typeof(string));
            }
         set
         {
            LiaisonInstance.PrepareAppel();
            LiaisonInstance.AddParam(value);
            m_LiaisonInstance.SetMembreInstance("cheminWDD");
            }
        }
        /// <summary>
        /// A string[] is not IConvertible, so ChangeType succeeds only when the runtime already
        /// hands back a string[] or null. Any other array shape throws InvalidCastException.
        /// </summary>
        public string[] tblNomsAliasFichier
        {
         get
            {
            LiaisonInstance.PrepareAppel();
            m_LiaisonInstance.GetMembreInstance("tblNomsAliasFichier");
                Object objReturn = LiaisonInstance.pGetReturnedValue(typeof(string[]));
                return (string[]) Convert.ChangeType(objReturn, typeof(string[]));
            }
         set
         {
            LiaisonInstance.PrepareAppel();
            LiaisonInstance.AddParam(value);
            m_LiaisonInstance.SetMembreInstance("tblNomsAliasFichier");
            }
        }
        /// <summary>
        /// Untyped like connexion. The setter passes whatever object it is given straight to the
        /// runtime, and the getter returns it unchanged.
        /// </summary>
        public Object tblDAOfichier
        {
         get
            {
            LiaisonInstance.PrepareAppel();
            m_LiaisonInstance.GetMembreInstance("tblDAOfichier");
                Object objReturn = LiaisonInstance.pGetReturnedValue(typeof(Object));
                return (Object) Convert.ChangeType(objReturn, typeof(Object));
            }
         set
         {
            LiaisonInstance.PrepareAppel();
            LiaisonInstance.AddParam(value);
            m_LiaisonInstance.SetMembreInstance("tblDAOfichier");
            }
        }
        /// <summary>
        /// Follows the same conversion rule as tblNomsAliasFichier: only a string[] or null gets
        /// through.
        /// </summary>
        public string[] tblNomsReserveBase
        {
         get
            {
            LiaisonInstance.PrepareAppel();
            m_LiaisonInstance.GetMembreInstance("tblNomsReserveBase");
                Object objReturn = LiaisonInstance.pGetReturnedValue(typeof(string[]));
                return (string[]) Convert.ChangeType(objReturn, typeof(string[]));
            }
         set
         {
            LiaisonInstance.PrepareAppel();
            LiaisonInstance.AddParam(value);
            m_LiaisonInstance.SetMembreInstance("tblNomsReserveBase");
            }
        }
        /// <summary>
        /// Follows the same Int32 conversion and range rule as numConnexionSQLConnect.
        /// </summary>
        public Int32 numSiteBaseVelmetia
        {
         get
            {
            LiaisonInstance.PrepareAppel();
            m_LiaisonInstance.GetMembreInstance("numSiteBaseVelmetia");
                Object objReturn = LiaisonInstance.pGetReturnedValue(typeof(Int32));
                return (Int32) Convert.ChangeType(objReturn, typeof(Int32));
            }
         set
         {
            LiaisonInstance.PrepareAppel();
            LiaisonInstance.AddParam(value);
            m_LiaisonInstance.SetMembreInstance("numSiteBaseVelmetia");
            }
        }
        /// <summary>
        /// Also Int32, so a null or out-of-range runtime value throws here too.
        /// </summary>
        public Int32 taillePlageIdentifiantVelmetia
        {
         get
            {
            LiaisonInstance.PrepareAppel();
            m_LiaisonInstance.GetMembreInstance("taillePlageIdentifiantVelmetia");
                Object objReturn = LiaisonInstance.pGetReturnedValue(typeof(Int32));
                return (Int32) Convert.ChangeType(objReturn, typeof(Int32));
            }
         set
         {
            LiaisonInstance.PrepareAppel();
            LiaisonInstance.AddParam(value);
            m_LiaisonInstance.SetMembreInstance("taillePlageIdentifiantVelmetia");
            }
        }
        //---------------------------------------------------------------------
        // Constructeurs		

        public cDAO_Connecteur_BaseHF() : base((InternalConstructor)null)
        {
            // The base is chained with a null InternalConstructor. m_LiaisonInstance, through
            // which every member calls, is assigned by the allocation just below.
            LiaisonInstance.PrepareAppel();
            // AlloueInstance receives the context number, the runtime class name and this .NET
            // object, and the result becomes the instance that every member calls. The class name
            // string must match the runtime class.
            m_LiaisonInstance = LiaisonInstance.AlloueInstance(K2_HyperfileManagerContexte.m_nContexte, "cDAO_Connecteur_BaseHF", this);
        }
        
        // Constructeur pour l'initialisation rapide.
        public cDAO_Connecteur_BaseHF(ref String nomConnecteur, ref string SaisieUtilisateur, ref string SaisieMotDePasse, ref string SaisieServeur, ref string SaisieBase, ref string RepFIC, ref string saisieCheminWDD, ref string SaisiePortBaseHF) : base((InternalConstructor)null)
        {
            
            // Arguments are queued before AlloueInstance so the runtime constructor receives them.
            // The order is: connector name, user, password, server, database, file directory, WDD
            // path, port.
            LiaisonInstance.PrepareAppel();
			LiaisonInstance.AddParam(nomConnecteur);
			LiaisonInstance.AddParam(SaisieUtilisateur);
			LiaisonInstance.AddParam(SaisieMotDePasse);
			LiaisonInstance.AddParam(SaisieServeur);
			LiaisonInstance.AddParam(SaisieBase);
			LiaisonInstance.AddParam(RepFIC);
			LiaisonInstance.AddParam(saisieCheminWDD);
			LiaisonInstance.AddParam(SaisiePortBaseHF);
			// Allocation runs here with the eight queued values as constructor arguments. Only
			// after it returns can they be read back.
			m_LiaisonInstance = LiaisonInstance.AlloueInstance(K2_HyperfileManagerContexte.m_nContexte, "cDAO_Connecteur_BaseHF", this);
			// Values are read back by position 0 to 7, matching the AddParam order, so swapping
			// two AddParam lines would quietly swap the caller's values. Each read is a direct
			// cast, and a non-string at that position throws InvalidCastException.
			nomConnecteur = (string)LiaisonInstance.pGetParam(0);
			SaisieUtilisateur = (string)LiaisonInstance.pGetParam(1);
			SaisieMotDePasse = (string)LiaisonInstance.pGetParam(2);
			SaisieServeur = (string)LiaisonInstance.pGetParam(3);
			SaisieBase = (string)LiaisonInstance.pGetParam(4);
			RepFIC = (string)LiaisonInstance.pGetParam(5);
			saisieCheminWDD = (string)LiaisonInstance.pGetParam(6);
			SaisiePortBaseHF = (string)LiaisonInstance.pGetParam(7);
        }

        //---------------------------------------------------------------------
        // Methodes		
        public virtual bool connecterBase(ref string SaisieUtilisateur, ref string SaisieMotDePasse, ref string SaisieServeur, ref string SaisieBase, ref string SaisiePortBaseHFSQL)
        {
            // Forwards five connection values to the runtime connecterBase and returns its
            // Boolean. Unlike testConnexion and changeParamConnexion, it passes no connector name,
            // file directory or WDD path. It is virtual, so an override replaces the forwarding.
            LiaisonInstance.PrepareAppel();
			LiaisonInstance.AddParam(SaisieUtilisateur);
			LiaisonInstance.AddParam(SaisieMotDePasse);
			LiaisonInstance.AddParam(SaisieServeur);
			LiaisonInstance.AddParam(SaisieBase);
			LiaisonInstance.AddParam(SaisiePortBaseHFSQL);
			// The second argument is 1 for every method here that reads a result. It is 0 for the
			// two void ones, construitListeNomsReserveBase and changeConnexionTousFichiers, so a
			// new wrapper must set it to match whether pGetReturnedValue follows.
			m_LiaisonInstance.AppelMethodeInstance("connecterBase", 1);
			// The ref arguments are refreshed from positions 0 to 4 in the order they were queued,
			// so a change made on the runtime side reaches the caller's variables.
			SaisieUtilisateur = (string)LiaisonInstance.pGetParam(0);
			SaisieMotDePasse = (string)LiaisonInstance.pGetParam(1);
			SaisieServeur = (string)LiaisonInstance.pGetParam(2);
			SaisieBase = (string)LiaisonInstance.pGetParam(3);
			SaisiePortBaseHFSQL = (string)LiaisonInstance.pGetParam(4);

            // The result is read last, after the parameters. Converting a null result to Boolean
            // throws InvalidCastException.
            Object objReturn = LiaisonInstance.pGetReturnedValue(typeof(Boolean));
            return (Boolean)Convert.ChangeType(objReturn, typeof(Boolean));
        }

        /// <summary>
        /// Passes the file name and alias to the runtime method of the same name. Both come back by
        /// ref at positions 0 and 1, and the method returns its Boolean.
        /// </summary>
        public Boolean HDéclareExterne(ref string UnFichierExtDB, ref string UnFichierAlias)
        {
            LiaisonInstance.PrepareAppel();
			LiaisonInstance.AddParam(UnFichierExtDB);
			LiaisonInstance.AddParam(UnFichierAlias);
			m_LiaisonInstance.AppelMethodeInstance("HDéclareExterne", 1);
			UnFichierExtDB = (string)LiaisonInstance.pGetParam(0);
			UnFichierAlias = (string)LiaisonInstance.pGetParam(1);

            Object objReturn = LiaisonInstance.pGetReturnedValue(typeof(Boolean));
            return (Boolean)Convert.ChangeType(objReturn, typeof(Boolean));
        }

        /// <summary>
        /// Three flags are forwarded in order: empty first, ignore known files, force connection
        /// change. They are unboxed with (bool) on the way back, so a null at any position throws
        /// NullReferenceException.
        /// </summary>
        public Boolean chargeStructureBase(ref bool bViderAvantChargement, ref bool bIgnoreFichierConnu, ref bool bForceChangeConnexion)
        {
            LiaisonInstance.PrepareAppel();
			LiaisonInstance.AddParam(bViderAvantChargement);
			LiaisonInstance.AddParam(bIgnoreFichierConnu);
			LiaisonInstance.AddParam(bForceChangeConnexion);
			m_LiaisonInstance.AppelMethodeInstance("chargeStructureBase", 1);
			bViderAvantChargement = (bool)LiaisonInstance.pGetParam(0);
			bIgnoreFichierConnu = (bool)LiaisonInstance.pGetParam(1);
			bForceChangeConnexion = (bool)LiaisonInstance.pGetParam(2);

            Object objReturn = LiaisonInstance.pGetReturnedValue(typeof(Boolean));
            return (Boolean)Convert.ChangeType(objReturn, typeof(Boolean));
        }

        /// <summary>
        /// Nothing is queued, so no pGetParam is needed, and only the Boolean result is read.
        /// </summary>
        public Boolean SQLconnecteSQL()
        {
            LiaisonInstance.PrepareAppel();
			m_LiaisonInstance.AppelMethodeInstance("SQLconnecteSQL", 1);

            Object objReturn = LiaisonInstance.pGetReturnedValue(typeof(Boolean));
            return (Boolean)Convert.ChangeType(objReturn, typeof(Boolean));
        }

        /// <summary>
        /// Uses the same runtime method name as the parameterless overload, but with one argument
        /// queued. Position 0 is assigned back to nouvelleConnexion without a cast, so whatever the
        /// runtime leaves there is accepted.
        /// </summary>
        public Boolean SQLconnecteSQL(ref object nouvelleConnexion)
        {
            LiaisonInstance.PrepareAppel();
			LiaisonInstance.AddParam(nouvelleConnexion);
			m_LiaisonInstance.AppelMethodeInstance("SQLconnecteSQL", 1);
			nouvelleConnexion = LiaisonInstance.pGetParam(0);

            Object objReturn = LiaisonInstance.pGetReturnedValue(typeof(Boolean));
            return (Boolean)Convert.ChangeType(objReturn, typeof(Boolean));
        }

        /// <summary>
        /// Forwards SQL text and a column rank and returns the runtime result converted to a
        /// string. The rank is unboxed with (int), so the runtime must leave an Int32 there; a
        /// boxed long would throw InvalidCastException.
        /// </summary>
        public String executeScriptSQLRetourUnique(ref string txtSQL, ref int rangColValeurUniqueRetour)
        {
            LiaisonInstance.PrepareAppel();
			LiaisonInstance.AddParam(txtSQL);
			LiaisonInstance.AddParam(rangColValeurUniqueRetour);
			m_LiaisonInstance.AppelMethodeInstance("executeScriptSQLRetourUnique", 1);
			txtSQL = (string)LiaisonInstance.pGetParam(0);
			rangColValeurUniqueRetour = (int)LiaisonInstance.pGetParam(1);

            Object objReturn = LiaisonInstance.pGetReturnedValue(typeof(String));
            return (String)Convert.ChangeType(objReturn, typeof(String));
        }

        /// <summary>
        /// Seven values go in at positions 0 to 6: user, password, server, database, file
        /// directory, WDD path, port. There is no connector name, so positions are shifted by one
        /// compared with changeParamConnexion.
        /// </summary>
        public virtual bool testConnexion(ref string SaisieUtilisateur, ref string SaisieMotDePasse, ref string SaisieServeur, ref string SaisieBase, ref string RepFIC, ref string saisieCheminWDD, ref string SaisiePortBaseHF)
        {
            LiaisonInstance.PrepareAppel();
			LiaisonInstance.AddParam(SaisieUtilisateur);
			LiaisonInstance.AddParam(SaisieMotDePasse);
			LiaisonInstance.AddParam(SaisieServeur);
			LiaisonInstance.AddParam(SaisieBase);
			LiaisonInstance.AddParam(RepFIC);
			LiaisonInstance.AddParam(saisieCheminWDD);
			LiaisonInstance.AddParam(SaisiePortBaseHF);
			m_LiaisonInstance.AppelMethodeInstance("testConnexion", 1);
			SaisieUtilisateur = (string)LiaisonInstance.pGetParam(0);
			SaisieMotDePasse = (string)LiaisonInstance.pGetParam(1);
			SaisieServeur = (string)LiaisonInstance.pGetParam(2);
			SaisieBase = (string)LiaisonInstance.pGetParam(3);
			RepFIC = (string)LiaisonInstance.pGetParam(4);
			saisieCheminWDD = (string)LiaisonInstance.pGetParam(5);
			SaisiePortBaseHF = (string)LiaisonInstance.pGetParam(6);

            Object objReturn = LiaisonInstance.pGetReturnedValue(typeof(Boolean));
            return (Boolean)Convert.ChangeType(objReturn, typeof(Boolean));
        }

        /// <summary>
        /// Three strings are forwarded. numSite is text here, even though numSiteBaseVelmetia is an
        /// Int32, so a caller passes 2 as "2".
        /// </summary>
        public Decimal calculValeurIdAuto(ref string nomFichierBase, ref string numSite, ref string nomRubriqueIdAuto)
        {
            LiaisonInstance.PrepareAppel();
			LiaisonInstance.AddParam(nomFichierBase);
			LiaisonInstance.AddParam(numSite);
			LiaisonInstance.AddParam(nomRubriqueIdAuto);
			m_LiaisonInstance.AppelMethodeInstance("calculValeurIdAuto", 1);
			nomFichierBase = (string)LiaisonInstance.pGetParam(0);
			numSite = (string)LiaisonInstance.pGetParam(1);
			nomRubriqueIdAuto = (string)LiaisonInstance.pGetParam(2);

            // The result is coerced to Decimal, so a runtime double 1001 becomes 1001m. A null
            // result throws InvalidCastException.
            Object objReturn = LiaisonInstance.pGetReturnedValue(typeof(Decimal));
            return (Decimal)Convert.ChangeType(objReturn, typeof(Decimal));
        }

        /// <summary>
        /// Five values are forwarded, with a Boolean at position 3 between strings. Each read-back
        /// casts its position to its own type, so the index list must stay aligned with the
        /// AddParam order.
        /// </summary>
        public Boolean testEnregistrementExiste(ref string nomfichierBase, ref string valeurCleFichier, ref string nomRubrikCle, ref bool bForceEcriture, ref string sOrigine)
        {
            LiaisonInstance.PrepareAppel();
			LiaisonInstance.AddParam(nomfichierBase);
			LiaisonInstance.AddParam(valeurCleFichier);
			LiaisonInstance.AddParam(nomRubrikCle);
			LiaisonInstance.AddParam(bForceEcriture);
			LiaisonInstance.AddParam(sOrigine);
			m_LiaisonInstance.AppelMethodeInstance("testEnregistrementExiste", 1);
			nomfichierBase = (string)LiaisonInstance.pGetParam(0);
			valeurCleFichier = (string)LiaisonInstance.pGetParam(1);
			nomRubrikCle = (string)LiaisonInstance.pGetParam(2);
			bForceEcriture = (bool)LiaisonInstance.pGetParam(3);
			sOrigine = (string)LiaisonInstance.pGetParam(4);

            Object objReturn = LiaisonInstance.pGetReturnedValue(typeof(Boolean));
            return (Boolean)Convert.ChangeType(objReturn, typeof(Boolean));
        }

        /// <summary>
        /// One file name goes in and comes back by ref, and the Boolean result comes from the
        /// runtime HChangeConnexion.
        /// </summary>
        public Boolean HChangeConnexion(ref string nomFichierDB)
        {
            LiaisonInstance.PrepareAppel();
			LiaisonInstance.AddParam(nomFichierDB);
			m_LiaisonInstance.AppelMethodeInstance("HChangeConnexion", 1);
			nomFichierDB = (string)LiaisonInstance.pGetParam(0);

            Object objReturn = LiaisonInstance.pGetReturnedValue(typeof(Boolean));
            return (Boolean)Convert.ChangeType(objReturn, typeof(Boolean));
        }

        /// <summary>
        /// Returns only a Boolean. The _retourRecordSet and _retourJson variants below return a
        /// cDAO_recordSet or a string for the same SQL input.
        /// </summary>
        public Boolean HExécuteRequêteSQL(ref string txtSQL)
        {
            LiaisonInstance.PrepareAppel();
			LiaisonInstance.AddParam(txtSQL);
			m_LiaisonInstance.AppelMethodeInstance("HExécuteRequêteSQL", 1);
			txtSQL = (string)LiaisonInstance.pGetParam(0);

            Object objReturn = LiaisonInstance.pGetReturnedValue(typeof(Boolean));
            return (Boolean)Convert.ChangeType(objReturn, typeof(Boolean));
        }

        /// <summary>
        /// Takes an alias name and returns the Boolean from the runtime testFichierExiste. The
        /// alias comes back by ref.
        /// </summary>
        public Boolean testFichierExiste(ref string nomAliasFichierDB)
        {
            LiaisonInstance.PrepareAppel();
			LiaisonInstance.AddParam(nomAliasFichierDB);
			m_LiaisonInstance.AppelMethodeInstance("testFichierExiste", 1);
			nomAliasFichierDB = (string)LiaisonInstance.pGetParam(0);

            Object objReturn = LiaisonInstance.pGetReturnedValue(typeof(Boolean));
            return (Boolean)Convert.ChangeType(objReturn, typeof(Boolean));
        }

        /// <summary>
        /// daoFichier is reassigned from position 0 with a cast, so afterwards the caller's
        /// variable refers to whatever cDAO_fichierDB the runtime left there. The result is coerced
        /// to a string.
        /// </summary>
        public String HidentifieNomRubriqueCle(ref cDAO_fichierDB daoFichier)
        {
            LiaisonInstance.PrepareAppel();
			LiaisonInstance.AddParam(daoFichier);
			m_LiaisonInstance.AppelMethodeInstance("HidentifieNomRubriqueCle", 1);
			daoFichier = (cDAO_fichierDB)LiaisonInstance.pGetParam(0);

            Object objReturn = LiaisonInstance.pGetReturnedValue(typeof(String));
            return (String)Convert.ChangeType(objReturn, typeof(String));
        }

        /// <summary>
        /// Void wrapper: it passes call flag 0 and never calls pGetReturnedValue. Only the two
        /// flags come back by ref, both unboxed as bool.
        /// </summary>
        public void construitListeNomsReserveBase(ref bool bViderAvantChargement, ref bool bIgnoreFichierConnu)
        {
            LiaisonInstance.PrepareAppel();
			LiaisonInstance.AddParam(bViderAvantChargement);
			LiaisonInstance.AddParam(bIgnoreFichierConnu);
			m_LiaisonInstance.AppelMethodeInstance("construitListeNomsReserveBase", 0);
			bViderAvantChargement = (bool)LiaisonInstance.pGetParam(0);
			bIgnoreFichierConnu = (bool)LiaisonInstance.pGetParam(1);
        }

        /// <summary>
        /// tableauChampValeur goes in as an object and comes back uncast at position 1. The method
        /// result is a separate Object, which ChangeType returns as is.
        /// </summary>
        public Object executeScriptSQLretourTableauChampValeur(ref string txtSQL, ref Object tableauChampValeur)
        {
            LiaisonInstance.PrepareAppel();
			LiaisonInstance.AddParam(txtSQL);
			LiaisonInstance.AddParam(tableauChampValeur);
			m_LiaisonInstance.AppelMethodeInstance("executeScriptSQLretourTableauChampValeur", 1);
			txtSQL = (string)LiaisonInstance.pGetParam(0);
			tableauChampValeur = LiaisonInstance.pGetParam(1);

            Object objReturn = LiaisonInstance.pGetReturnedValue(typeof(Object));
            return (Object)Convert.ChangeType(objReturn, typeof(Object));
        }
        /// <summary>
        /// Takes the same eight values, at the same positions 0 to 7, as the quick-initialisation
        /// constructor, but calls a method on an already allocated instance. It is virtual, like
        /// connecterBase and testConnexion.
        /// </summary>
        public virtual bool changeParamConnexion(ref string nomConnecteur, ref string SaisieUtilisateur, ref string SaisieMotDePasse, ref string SaisieServeur, ref string SaisieBase, ref string RepFIC, ref string saisieCheminWDD, ref string SaisiePortBaseHF)
        {
            LiaisonInstance.PrepareAppel();
			LiaisonInstance.AddParam(nomConnecteur);
			LiaisonInstance.AddParam(SaisieUtilisateur);
			LiaisonInstance.AddParam(SaisieMotDePasse);
			LiaisonInstance.AddParam(SaisieServeur);
			LiaisonInstance.AddParam(SaisieBase);
			LiaisonInstance.AddParam(RepFIC);
			LiaisonInstance.AddParam(saisieCheminWDD);
			LiaisonInstance.AddParam(SaisiePortBaseHF);
			m_LiaisonInstance.AppelMethodeInstance("changeParamConnexion", 1);
			nomConnecteur = (string)LiaisonInstance.pGetParam(0);
			SaisieUtilisateur = (string)LiaisonInstance.pGetParam(1);
			SaisieMotDePasse = (string)LiaisonInstance.pGetParam(2);
			SaisieServeur = (string)LiaisonInstance.pGetParam(3);
			SaisieBase = (string)LiaisonInstance.pGetParam(4);
			RepFIC = (string)LiaisonInstance.pGetParam(5);
			saisieCheminWDD = (string)LiaisonInstance.pGetParam(6);
			SaisiePortBaseHF = (string)LiaisonInstance.pGetParam(7);

            Object objReturn = LiaisonInstance.pGetReturnedValue(typeof(Boolean));
            return (Boolean)Convert.ChangeType(objReturn, typeof(Boolean));
        }

        /// <summary>
        /// Overrides the base CRUD member. The record is forwarded, and the caller's reference is
        /// replaced by the cDAO_record found at position 0 afterwards.
        /// </summary>
        public override bool crud_deleteRecord(ref cDAO_record clRecord)
        {
            LiaisonInstance.PrepareAppel();
			LiaisonInstance.AddParam(clRecord);
			m_LiaisonInstance.AppelMethodeInstance("crud_deleteRecord", 1);
			clRecord = (cDAO_record)LiaisonInstance.pGetParam(0);

            Object objReturn = LiaisonInstance.pGetReturnedValue(typeof(Boolean));
            return (Boolean)Convert.ChangeType(objReturn, typeof(Boolean));
        }

        /// <summary>
        /// Insert follows the same round trip as delete. The caller's record variable may come back
        /// as a different object.
        /// </summary>
        public override bool crud_insertRecord(ref cDAO_record clRecord)
        {
            LiaisonInstance.PrepareAppel();
			LiaisonInstance.AddParam(clRecord);
			m_LiaisonInstance.AppelMethodeInstance("crud_insertRecord", 1);
			clRecord = (cDAO_record)LiaisonInstance.pGetParam(0);

            Object objReturn = LiaisonInstance.pGetReturnedValue(typeof(Boolean));
            return (Boolean)Convert.ChangeType(objReturn, typeof(Boolean));
        }

        /// <summary>
        /// Parameterless overload: nothing is queued. ChangeType returns a cDAO_record as is and
        /// null stays null, but any other runtime type throws InvalidCastException.
        /// </summary>
        public override cDAO_record crud_readRecord()
        {
            LiaisonInstance.PrepareAppel();
			m_LiaisonInstance.AppelMethodeInstance("crud_readRecord", 1);

            Object objReturn = LiaisonInstance.pGetReturnedValue(typeof(cDAO_record));
            return (cDAO_record)Convert.ChangeType(objReturn, typeof(cDAO_record));
        }

        /// <summary>
        /// Both the ref argument and the return value are cDAO_record. They are read separately,
        /// position 0 first and the result after it, so they may differ.
        /// </summary>
        public override cDAO_record crud_readRecord(ref cDAO_record @record)
        {
            LiaisonInstance.PrepareAppel();
			LiaisonInstance.AddParam(@record);
			m_LiaisonInstance.AppelMethodeInstance("crud_readRecord", 1);
			@record = (cDAO_record)LiaisonInstance.pGetParam(0);

            Object objReturn = LiaisonInstance.pGetReturnedValue(typeof(cDAO_record));
            return (cDAO_record)Convert.ChangeType(objReturn, typeof(cDAO_record));
        }

        /// <summary>
        /// Update follows the same record round trip as insert and delete and returns the runtime
        /// Boolean.
        /// </summary>
        public override bool crud_updateRecord(ref cDAO_record clRecord)
        {
            LiaisonInstance.PrepareAppel();
			LiaisonInstance.AddParam(clRecord);
			m_LiaisonInstance.AppelMethodeInstance("crud_updateRecord", 1);
			clRecord = (cDAO_record)LiaisonInstance.pGetParam(0);

            Object objReturn = LiaisonInstance.pGetReturnedValue(typeof(Boolean));
            return (Boolean)Convert.ChangeType(objReturn, typeof(Boolean));
        }

        /// <summary>
        /// Returns the text produced by the runtime method as a string. fichierDB is untyped and
        /// read back without a cast, while the record is cast back at position 1.
        /// </summary>
        public String TxtSQLRenvoyerChaineInsertRecord(ref object fichierDB, ref cDAO_record @record)
        {
            LiaisonInstance.PrepareAppel();
			LiaisonInstance.AddParam(fichierDB);
			LiaisonInstance.AddParam(@record);
			m_LiaisonInstance.AppelMethodeInstance("TxtSQLRenvoyerChaineInsertRecord", 1);
			fichierDB = LiaisonInstance.pGetParam(0);
			@record = (cDAO_record)LiaisonInstance.pGetParam(1);

            Object objReturn = LiaisonInstance.pGetReturnedValue(typeof(String));
            return (String)Convert.ChangeType(objReturn, typeof(String));
        }

        /// <summary>
        /// The recordSet goes in and comes back at position 0 cast to cDAO_recordSet, and the
        /// result is coerced to a string.
        /// </summary>
        public String TxtSQLrenvoyerChaineInsertRecordSet(ref cDAO_recordSet recordSet)
        {
            LiaisonInstance.PrepareAppel();
			LiaisonInstance.AddParam(recordSet);
			m_LiaisonInstance.AppelMethodeInstance("TxtSQLrenvoyerChaineInsertRecordSet", 1);
			recordSet = (cDAO_recordSet)LiaisonInstance.pGetParam(0);

            Object objReturn = LiaisonInstance.pGetReturnedValue(typeof(String));
            return (String)Convert.ChangeType(objReturn, typeof(String));
        }

        /// <summary>
        /// A single record goes in and back, and the string result comes from the runtime
        /// TxtSQLRenvoyerChaineReadRecord.
        /// </summary>
        public String TxtSQLRenvoyerChaineReadRecord(ref cDAO_record @record)
        {
            LiaisonInstance.PrepareAppel();
			LiaisonInstance.AddParam(@record);
			m_LiaisonInstance.AppelMethodeInstance("TxtSQLRenvoyerChaineReadRecord", 1);
			@record = (cDAO_record)LiaisonInstance.pGetParam(0);

            Object objReturn = LiaisonInstance.pGetReturnedValue(typeof(String));
            return (String)Convert.ChangeType(objReturn, typeof(String));
        }

        /// <summary>
        /// In this three-argument overload the condition sits at position 1, between file and
        /// record. The record therefore moves to position 2, unlike in the two-argument overload
        /// below.
        /// </summary>
        public String TxtSQLRenvoyerChaineUpdateRecord(ref object fichierDB, ref object conditionTxtSQL, ref cDAO_record @record)
        {
            LiaisonInstance.PrepareAppel();
			LiaisonInstance.AddParam(fichierDB);
			LiaisonInstance.AddParam(conditionTxtSQL);
			LiaisonInstance.AddParam(@record);
			m_LiaisonInstance.AppelMethodeInstance("TxtSQLRenvoyerChaineUpdateRecord", 1);
			fichierDB = LiaisonInstance.pGetParam(0);
			conditionTxtSQL = LiaisonInstance.pGetParam(1);
			@record = (cDAO_record)LiaisonInstance.pGetParam(2);

            Object objReturn = LiaisonInstance.pGetReturnedValue(typeof(String));
            return (String)Convert.ChangeType(objReturn, typeof(String));
        }

        /// <summary>
        /// This two-argument overload calls the same runtime name, with the record at position 1.
        /// </summary>
        public String TxtSQLRenvoyerChaineUpdateRecord(ref object fichierDB, ref cDAO_record @record)
        {
            LiaisonInstance.PrepareAppel();
			LiaisonInstance.AddParam(fichierDB);
			LiaisonInstance.AddParam(@record);
			m_LiaisonInstance.AppelMethodeInstance("TxtSQLRenvoyerChaineUpdateRecord", 1);
			fichierDB = LiaisonInstance.pGetParam(0);
			@record = (cDAO_record)LiaisonInstance.pGetParam(1);

            Object objReturn = LiaisonInstance.pGetReturnedValue(typeof(String));
            return (String)Convert.ChangeType(objReturn, typeof(String));
        }

        /// <summary>
        /// Virtual. The result is coerced to cDAO_recordSet under the same ChangeType rule as
        /// cDAO_record: the same type or null gets through, anything else throws.
        /// </summary>
        public virtual cDAO_recordSet HExécuteRequêteSQL_retourRecordSet(ref string txtSQL)
        {
            LiaisonInstance.PrepareAppel();
			LiaisonInstance.AddParam(txtSQL);
			m_LiaisonInstance.AppelMethodeInstance("HExécuteRequêteSQL_retourRecordSet", 1);
			txtSQL = (string)LiaisonInstance.pGetParam(0);

            Object objReturn = LiaisonInstance.pGetReturnedValue(typeof(cDAO_recordSet));
            return (cDAO_recordSet)Convert.ChangeType(objReturn, typeof(cDAO_recordSet));
        }

        /// <summary>
        /// The SQL is passed as an object and returned twice, by ref and as the Object result, both
        /// uncast.
        /// </summary>
        public Object correctionNomsTablesVelmetia(ref object txtSQL)
        {
            LiaisonInstance.PrepareAppel();
			LiaisonInstance.AddParam(txtSQL);
			m_LiaisonInstance.AppelMethodeInstance("correctionNomsTablesVelmetia", 1);
			txtSQL = LiaisonInstance.pGetParam(0);

            Object objReturn = LiaisonInstance.pGetReturnedValue(typeof(Object));
            return (Object)Convert.ChangeType(objReturn, typeof(Object));
        }

        /// <summary>
        /// Takes no inputs and returns the runtime Object unchanged.
        /// </summary>
        public Object hlitParamSiteVelmetia()
        {
            LiaisonInstance.PrepareAppel();
			m_LiaisonInstance.AppelMethodeInstance("hlitParamSiteVelmetia", 1);

            Object objReturn = LiaisonInstance.pGetReturnedValue(typeof(Object));
            return (Object)Convert.ChangeType(objReturn, typeof(Object));
        }

        /// <summary>
        /// Void call with flag 0 and no parameters. No result is read, so its only effect is
        /// whatever the runtime method does.
        /// </summary>
        public void changeConnexionTousFichiers()
        {
            LiaisonInstance.PrepareAppel();
			m_LiaisonInstance.AppelMethodeInstance("changeConnexionTousFichiers", 0);
        }

        /// <summary>
        /// Same shape as executeScriptSQLretourTableauChampValeur, but txtSQL is an object and the
        /// method is virtual. It calls the runtime member with the 1 suffix, which is a different
        /// name.
        /// </summary>
        public virtual Object executeScriptSQLretourTableauChampValeur1(ref object txtSQL, ref object tableauChampValeur)
        {
            LiaisonInstance.PrepareAppel();
			LiaisonInstance.AddParam(txtSQL);
			LiaisonInstance.AddParam(tableauChampValeur);
			m_LiaisonInstance.AppelMethodeInstance("executeScriptSQLretourTableauChampValeur1", 1);
			txtSQL = LiaisonInstance.pGetParam(0);
			tableauChampValeur = LiaisonInstance.pGetParam(1);

            Object objReturn = LiaisonInstance.pGetReturnedValue(typeof(Object));
            return (Object)Convert.ChangeType(objReturn, typeof(Object));
        }

        /// <summary>
        /// Same positions and casts as executeScriptSQLRetourUnique, including the (int) unboxing
        /// of the rank, but aimed at the runtime member with the 1 suffix.
        /// </summary>
        public virtual string executeScriptSQLRetourUnique1(ref string txtSQL, ref int rangColValeurUniqueRetour)
        {
            LiaisonInstance.PrepareAppel();
			LiaisonInstance.AddParam(txtSQL);
			LiaisonInstance.AddParam(rangColValeurUniqueRetour);
			m_LiaisonInstance.AppelMethodeInstance("executeScriptSQLRetourUnique1", 1);
			txtSQL = (string)LiaisonInstance.pGetParam(0);
			rangColValeurUniqueRetour = (int)LiaisonInstance.pGetParam(1);

            Object objReturn = LiaisonInstance.pGetReturnedValue(typeof(String));
            return (String)Convert.ChangeType(objReturn, typeof(String));
        }

        /// <summary>
        /// Takes an object and returns a string. A non-string convertible result is turned into its
        /// ToString form, and the input comes back uncast.
        /// </summary>
        public String formatterTxtSQL(ref object txtSaisieReqSQL)
        {
            LiaisonInstance.PrepareAppel();
			LiaisonInstance.AddParam(txtSaisieReqSQL);
			m_LiaisonInstance.AppelMethodeInstance("formatterTxtSQL", 1);
			txtSaisieReqSQL = LiaisonInstance.pGetParam(0);

            Object objReturn = LiaisonInstance.pGetReturnedValue(typeof(String));
            return (String)Convert.ChangeType(objReturn, typeof(String));
        }

        /// <summary>
        /// String overload: file name, key field name and value go in at positions 0 to 2, and all
        /// three are cast back to string.
        /// </summary>
        public String TxtSQLRenvoyerChaineDeleteRecord(ref string sFichierDB, ref string sNomRubrikCle, ref string ValRub)
        {
            LiaisonInstance.PrepareAppel();
			LiaisonInstance.AddParam(sFichierDB);
			LiaisonInstance.AddParam(sNomRubrikCle);
			LiaisonInstance.AddParam(ValRub);
			m_LiaisonInstance.AppelMethodeInstance("TxtSQLRenvoyerChaineDeleteRecord", 1);
			sFichierDB = (string)LiaisonInstance.pGetParam(0);
			sNomRubrikCle = (string)LiaisonInstance.pGetParam(1);
			ValRub = (string)LiaisonInstance.pGetParam(2);

            Object objReturn = LiaisonInstance.pGetReturnedValue(typeof(String));
            return (String)Convert.ChangeType(objReturn, typeof(String));
        }

        /// <summary>
        /// Object-and-record overload of the same runtime name. The file is read back uncast and
        /// the record is cast at position 1.
        /// </summary>
        public String TxtSQLRenvoyerChaineDeleteRecord(ref object fichierDB, ref cDAO_record @record)
        {
            LiaisonInstance.PrepareAppel();
			LiaisonInstance.AddParam(fichierDB);
			LiaisonInstance.AddParam(@record);
			m_LiaisonInstance.AppelMethodeInstance("TxtSQLRenvoyerChaineDeleteRecord", 1);
			fichierDB = LiaisonInstance.pGetParam(0);
			@record = (cDAO_record)LiaisonInstance.pGetParam(1);

            Object objReturn = LiaisonInstance.pGetReturnedValue(typeof(String));
            return (String)Convert.ChangeType(objReturn, typeof(String));
        }

        /// <summary>
        /// Virtual counterpart of TxtSQLRenvoyerChaineInsertRecord that calls the runtime member
        /// with the 1 suffix, with identical positions.
        /// </summary>
        public virtual String TxtSQLRenvoyerChaineInsertRecord1(ref object fichierDB, ref cDAO_record @record)
        {
            LiaisonInstance.PrepareAppel();
			LiaisonInstance.AddParam(fichierDB);
			LiaisonInstance.AddParam(@record);
			m_LiaisonInstance.AppelMethodeInstance("TxtSQLRenvoyerChaineInsertRecord1", 1);
			fichierDB = LiaisonInstance.pGetParam(0);
			@record = (cDAO_record)LiaisonInstance.pGetParam(1);

            Object objReturn = LiaisonInstance.pGetReturnedValue(typeof(String));
            return (String)Convert.ChangeType(objReturn, typeof(String));
        }

        /// <summary>
        /// Virtual counterpart of TxtSQLrenvoyerChaineInsertRecordSet that calls the member with
        /// the 1 suffix. The recordSet comes back at position 0.
        /// </summary>
        public virtual String TxtSQLrenvoyerChaineInsertRecordSet1(ref cDAO_recordSet recordSet)
        {
            LiaisonInstance.PrepareAppel();
			LiaisonInstance.AddParam(recordSet);
			m_LiaisonInstance.AppelMethodeInstance("TxtSQLrenvoyerChaineInsertRecordSet1", 1);
			recordSet = (cDAO_recordSet)LiaisonInstance.pGetParam(0);

            Object objReturn = LiaisonInstance.pGetReturnedValue(typeof(String));
            return (String)Convert.ChangeType(objReturn, typeof(String));
        }

        /// <summary>
        /// Virtual counterpart of TxtSQLRenvoyerChaineReadRecord against the member with the 1
        /// suffix.
        /// </summary>
        public virtual String TxtSQLRenvoyerChaineReadRecord1(ref cDAO_record @record)
        {
            LiaisonInstance.PrepareAppel();
			LiaisonInstance.AddParam(@record);
			m_LiaisonInstance.AppelMethodeInstance("TxtSQLRenvoyerChaineReadRecord1", 1);
			@record = (cDAO_record)LiaisonInstance.pGetParam(0);

            Object objReturn = LiaisonInstance.pGetReturnedValue(typeof(String));
            return (String)Convert.ChangeType(objReturn, typeof(String));
        }

        /// <summary>
        /// The three-argument form with the 1 suffix keeps the condition at position 1 and the
        /// record at position 2.
        /// </summary>
        public virtual String TxtSQLRenvoyerChaineUpdateRecord1(ref object fichierDB, ref object conditionTxtSQL, ref cDAO_record @record)
        {
            LiaisonInstance.PrepareAppel();
			LiaisonInstance.AddParam(fichierDB);
			LiaisonInstance.AddParam(conditionTxtSQL);
			LiaisonInstance.AddParam(@record);
			m_LiaisonInstance.AppelMethodeInstance("TxtSQLRenvoyerChaineUpdateRecord1", 1);
			fichierDB = LiaisonInstance.pGetParam(0);
			conditionTxtSQL = LiaisonInstance.pGetParam(1);
			@record = (cDAO_record)LiaisonInstance.pGetParam(2);

            Object objReturn = LiaisonInstance.pGetReturnedValue(typeof(String));
            return (String)Convert.ChangeType(objReturn, typeof(String));
        }

        /// <summary>
        /// The two-argument form with the 1 suffix has the record at position 1.
        /// </summary>
        public virtual String TxtSQLRenvoyerChaineUpdateRecord1(ref object fichierDB, ref cDAO_record @record)
        {
            LiaisonInstance.PrepareAppel();
			LiaisonInstance.AddParam(fichierDB);
			LiaisonInstance.AddParam(@record);
			m_LiaisonInstance.AppelMethodeInstance("TxtSQLRenvoyerChaineUpdateRecord1", 1);
			fichierDB = LiaisonInstance.pGetParam(0);
			@record = (cDAO_record)LiaisonInstance.pGetParam(1);

            Object objReturn = LiaisonInstance.pGetReturnedValue(typeof(String));
            return (String)Convert.ChangeType(objReturn, typeof(String));
        }

        /// <summary>
        /// Takes an object and returns an object. The SQL comes back by ref and as the result, and
        /// neither is cast.
        /// </summary>
        public Object TxtSQLcorrigeChaineEncadreQuotesNomsBase(ref object txtSQL)
        {
            LiaisonInstance.PrepareAppel();
			LiaisonInstance.AddParam(txtSQL);
			m_LiaisonInstance.AppelMethodeInstance("TxtSQLcorrigeChaineEncadreQuotesNomsBase", 1);
			txtSQL = LiaisonInstance.pGetParam(0);

            Object objReturn = LiaisonInstance.pGetReturnedValue(typeof(Object));
            return (Object)Convert.ChangeType(objReturn, typeof(Object));
        }

        /// <summary>
        /// Same shape as executeScriptSQLRetourUnique, with a string at position 0 and an Int32
        /// rank at position 1, but it calls the runtime hexecuteRequeteSQLRetourUnique.
        /// </summary>
        public virtual String hexecuteRequeteSQLRetourUnique(ref string sTxtSQL, ref int rangColValeurUniqueRetour)
        {
            LiaisonInstance.PrepareAppel();
			LiaisonInstance.AddParam(sTxtSQL);
			LiaisonInstance.AddParam(rangColValeurUniqueRetour);
			m_LiaisonInstance.AppelMethodeInstance("hexecuteRequeteSQLRetourUnique", 1);
			sTxtSQL = (string)LiaisonInstance.pGetParam(0);
			rangColValeurUniqueRetour = (int)LiaisonInstance.pGetParam(1);

            Object objReturn = LiaisonInstance.pGetReturnedValue(typeof(String));
            return (String)Convert.ChangeType(objReturn, typeof(String));
        }

        /// <summary>
        /// Takes no arguments, so anything it uses must already be held by the runtime instance,
        /// for example values set through the properties or the constructors.
        /// </summary>
        public virtual Boolean ReConnecterBase()
        {
            LiaisonInstance.PrepareAppel();
			m_LiaisonInstance.AppelMethodeInstance("ReConnecterBase", 1);

            Object objReturn = LiaisonInstance.pGetReturnedValue(typeof(Boolean));
            return (Boolean)Convert.ChangeType(objReturn, typeof(Boolean));
        }

        /// <summary>
        /// txtSQL makes a round trip at position 0, and the result is converted to a string, with
        /// null staying null.
        /// </summary>
        public String HExécuteRequêteSQL_retourJson(ref string txtSQL)
        {
            LiaisonInstance.PrepareAppel();
			LiaisonInstance.AddParam(txtSQL);
			m_LiaisonInstance.AppelMethodeInstance("HExécuteRequêteSQL_retourJson", 1);
			txtSQL = (string)LiaisonInstance.pGetParam(0);

            Object objReturn = LiaisonInstance.pGetReturnedValue(typeof(String));
            return (String)Convert.ChangeType(objReturn, typeof(String));
        }
    }
}
