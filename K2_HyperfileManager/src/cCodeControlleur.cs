/*
 * Gives .NET code a way to use a class that lives in the WLangage runtime. Every property,
 * constructor and method here only hands its arguments to the runtime and reads the results back,
 * and keeps no data of its own beyond the instance binding. Each wrapper runs the same steps on
 * the static LiaisonInstance helpers: PrepareAppel, then AddParam once per argument in order, then
 * the get, set, allocate or call step, then pGetParam by position for by-ref arguments and
 * pGetReturnedValue for the result. These steps sit in one unbroken sequence because parameters
 * are queued and read back through static calls, not through an object made for each call.
 */
namespace WL {
    
    
    
    /// <remarks>
    /// <b>Ce type peut être utilisé :</b>
    /// <list type="bullet">
    /// <item>
    /// Dans une application Windev - Utilisateur local
    /// </item>
    /// <item>
    /// Dans une application exécutable en utilisant WDDll.dll
    /// </item>
    /// <item>
    /// Dans un Service Web Windev
    /// </item>
    /// <item>
    /// Porté  en  WinRT - Utilisateur local
    /// </item>
    /// <item>
    /// Dans une applciation WPF/Silverlight - Utilisateur local
    /// </item>
    /// <item>
    /// Dans une application ASP.Net - Sur serveur
    /// </item>
    /// <item>
    /// Dans une application ASP.Net - Utilisateur local
    /// </item>
    /// <item>
    /// Dans un projet .Net - Sur serveur
    /// </item>
    /// <item>
    /// Dans un projet .Net - Utilisateur local
    /// </item>
    /// </list> 
    /// </remarks>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public class cCodeControlleur {
        
        /// <summary>
        /// Binding to the runtime-side object. The public constructor and the LiaisonInstance
        /// constructor set it, and the InternalConstructor overload leaves it null.
        /// </summary>
        protected internal WLangage.Runtime.LiaisonInstance m_LiaisonInstance;

        /// <remarks>
        /// <b>Ce programme peut être exécuté :</b>
        /// <list type="bullet">
        /// <item>
        /// Dans une application Windev - Utilisateur local
        /// </item>
        /// <item>
        /// Dans une application exécutable en utilisant WDDll.dll
        /// </item>
        /// <item>
        /// Dans une application ASP.Net - Sur serveur
        /// </item>
        /// <item>
        /// Dans une application ASP.Net - Utilisateur local
        /// </item>
        /// <item>
        /// Dans un projet .Net - Sur serveur
        /// </item>
        /// <item>
        /// Dans un projet .Net - Utilisateur local
        /// </item>
        /// </list> 
        /// </remarks>
        public static object TabAssoEvt {
            // Reads the static member by its name, in the context held by
            // K2_HyperfileManagerContexte.m_nContexte. The value is fetched from the runtime on
            // every access, and nothing is cached in this class.
            get {
                WLangage.Runtime.LiaisonInstance.PrepareAppel();
                WLangage.Runtime.LiaisonInstance.GetMembreStatique(K2_HyperfileManagerContexte.m_nContexte, "cCodeControlleur", "TabAssoEvt");
                object result = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(object));
                return global::System.Convert.ChangeType(result, typeof(object));
            }
            // Queues the value as the only parameter, then stores it into the runtime's static
            // member by name. There is no null check, so null is handed to the runtime as given.
            set {
                WLangage.Runtime.LiaisonInstance.PrepareAppel();
                WLangage.Runtime.LiaisonInstance.AddParam(value);
                WLangage.Runtime.LiaisonInstance.SetMembreStatique(K2_HyperfileManagerContexte.m_nContexte, "cCodeControlleur", "TabAssoEvt");
            }
        }
        
        /// <remarks>
        /// <b>Ce programme peut être exécuté :</b>
        /// <list type="bullet">
        /// <item>
        /// Dans une application Windev - Utilisateur local
        /// </item>
        /// <item>
        /// Dans une application exécutable en utilisant WDDll.dll
        /// </item>
        /// <item>
        /// Dans une application ASP.Net - Sur serveur
        /// </item>
        /// <item>
        /// Dans une application ASP.Net - Utilisateur local
        /// </item>
        /// <item>
        /// Dans un projet .Net - Sur serveur
        /// </item>
        /// <item>
        /// Dans un projet .Net - Utilisateur local
        /// </item>
        /// </list> 
        /// </remarks>
        public static string[] tabMotsInterdits {
            get {
                WLangage.Runtime.LiaisonInstance.PrepareAppel();
                // Same read path as TabAssoEvt but for tabMotsInterdits, so each get returns the
                // array as the runtime holds it at that moment.
                WLangage.Runtime.LiaisonInstance.GetMembreStatique(K2_HyperfileManagerContexte.m_nContexte, "cCodeControlleur", "tabMotsInterdits");
                object result = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(string[]));
                // Arrays do not implement IConvertible, so ChangeType returns null or an actual
                // string[] unchanged and throws InvalidCastException for any other type. That
                // makes the cast here succeed only for those two cases.
                return ((string[])(global::System.Convert.ChangeType(result, typeof(string[]))));
            }
            set {
                WLangage.Runtime.LiaisonInstance.PrepareAppel();
                WLangage.Runtime.LiaisonInstance.AddParam(value);
                // Replaces the runtime's whole static array with the one passed. Callers who edit
                // an array taken from the getter assign it back through this setter.
                WLangage.Runtime.LiaisonInstance.SetMembreStatique(K2_HyperfileManagerContexte.m_nContexte, "cCodeControlleur", "tabMotsInterdits");
            }
        }
        
        /// <remarks>
        /// <b>Ce programme peut être exécuté :</b>
        /// <list type="bullet">
        /// <item>
        /// Dans une application Windev - Utilisateur local
        /// </item>
        /// <item>
        /// Dans une application exécutable en utilisant WDDll.dll
        /// </item>
        /// <item>
        /// Dans une application ASP.Net - Sur serveur
        /// </item>
        /// <item>
        /// Dans une application ASP.Net - Utilisateur local
        /// </item>
        /// <item>
        /// Dans un projet .Net - Sur serveur
        /// </item>
        /// <item>
        /// Dans un projet .Net - Utilisateur local
        /// </item>
        /// </list> 
        /// </remarks>
        public static string[] tabFichierProtegeMotDePasse {
            get {
                WLangage.Runtime.LiaisonInstance.PrepareAppel();
                WLangage.Runtime.LiaisonInstance.GetMembreStatique(K2_HyperfileManagerContexte.m_nContexte, "cCodeControlleur", "tabFichierProtegeMotDePasse");
                object result = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(string[]));
                // Same getter pattern as tabMotsInterdits, so the same rule applies here: the
                // result is null or a real string[], and anything else throws.
                return ((string[])(global::System.Convert.ChangeType(result, typeof(string[]))));
            }
            set {
                WLangage.Runtime.LiaisonInstance.PrepareAppel();
                WLangage.Runtime.LiaisonInstance.AddParam(value);
                // Only this setter calls SetMembreStatique for tabFichierProtegeMotDePasse. The
                // constructor that takes an array of the same name hands it over as a constructor
                // argument instead.
                WLangage.Runtime.LiaisonInstance.SetMembreStatique(K2_HyperfileManagerContexte.m_nContexte, "cCodeControlleur", "tabFichierProtegeMotDePasse");
            }
        }

        static cCodeControlleur() {
            // Runs once, before the first static member access or instance creation on this class,
            // so InitContexte has been called before any wrapper here passes m_nContexte to the
            // runtime.
            K2_HyperfileManagerContexte.InitContexte();
        }
        
        /// <summary>
        /// Constructeur utilisé pour la valeur de retour
        /// </summary>
        protected internal cCodeControlleur(WLangage.Runtime.InternalConstructor p) {
        }
        
        /// <summary>
        /// Constructeur utilisé pour les paramètres
        /// </summary>
        protected internal cCodeControlleur(WLangage.Runtime.LiaisonInstance p) {
            // Wraps a binding that already exists, so no new runtime object is allocated. This
            // wrapper and whoever produced the binding then act on the same runtime object.
            this.m_LiaisonInstance = p;
        }
        
        /// <remarks>
        /// <b>Ce programme peut être exécuté :</b>
        /// <list type="bullet">
        /// <item>
        /// Dans une application Windev - Utilisateur local
        /// </item>
        /// <item>
        /// Dans une application exécutable en utilisant WDDll.dll
        /// </item>
        /// <item>
        /// Dans une application ASP.Net - Sur serveur
        /// </item>
        /// <item>
        /// Dans une application ASP.Net - Utilisateur local
        /// </item>
        /// <item>
        /// Dans un projet .Net - Sur serveur
        /// </item>
        /// <item>
        /// Dans un projet .Net - Utilisateur local
        /// </item>
        /// </list> 
        /// </remarks>
        /// <param name="tabFichierProtegeMotDePasse">string[] :      
        ///     [IN/OUT]
        /// </param>
        public cCodeControlleur(ref string[] tabFichierProtegeMotDePasse) {
            WLangage.Runtime.LiaisonInstance.PrepareAppel();
            // Queued as parameter 0 before allocation, so the runtime constructor receives the
            // array as its first argument.
            WLangage.Runtime.LiaisonInstance.AddParam(tabFichierProtegeMotDePasse);
            // Allocates the runtime instance of the class named cCodeControlleur, handing over
            // this wrapper along with the queued array. The returned binding is kept for the
            // object's lifetime.
            this.m_LiaisonInstance = WLangage.Runtime.LiaisonInstance.AlloueInstance(K2_HyperfileManagerContexte.m_nContexte, "cCodeControlleur", this);
            // Read back only after allocation, so the caller's variable is always reassigned from
            // slot 0, even when the runtime left that slot as it was.
            tabFichierProtegeMotDePasse = ((string[])(WLangage.Runtime.LiaisonInstance.pGetParam(0)));
        }
        
        /// <remarks>
        /// <b>Ce programme peut être exécuté :</b>
        /// <list type="bullet">
        /// <item>
        /// Dans une application Windev - Utilisateur local
        /// </item>
        /// <item>
        /// Dans une application exécutable en utilisant WDDll.dll
        /// </item>
        /// <item>
        /// Dans une application ASP.Net - Sur serveur
        /// </item>
        /// <item>
        /// Dans une application ASP.Net - Utilisateur local
        /// </item>
        /// <item>
        /// Dans un projet .Net - Sur serveur
        /// </item>
        /// <item>
        /// Dans un projet .Net - Utilisateur local
        /// </item>
        /// </list> 
        /// </remarks>
        /// <param name="sCode">string :      
        ///     [IN/OUT]
        /// </param>
        /// <returns>string</returns>
        public static string verifieCodeSQL(ref string sCode) {
            WLangage.Runtime.LiaisonInstance.PrepareAppel();
            WLangage.Runtime.LiaisonInstance.AddParam(sCode);
            // Unlike the property accessors, this call passes no member name, only the context and
            // the fixed numeric arguments shown.
            WLangage.Runtime.LiaisonInstance.AppelMethodeStatique(K2_HyperfileManagerContexte.m_nContexte, 2121427421518092501ul, 458752u, 1);
            // By-ref results are read by position after the call. sCode was added first, so it is
            // slot 0, and the caller's string is replaced with whatever text the runtime left
            // there.
            sCode = ((string)(WLangage.Runtime.LiaisonInstance.pGetParam(0)));
            object result = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(string));
            // string implements IConvertible, so ChangeType returns null for a null result and
            // otherwise the value's string form.
            return ((string)(global::System.Convert.ChangeType(result, typeof(string))));
        }
        
        /// <remarks>
        /// <b>Ce programme peut être exécuté :</b>
        /// <list type="bullet">
        /// <item>
        /// Dans une application Windev - Utilisateur local
        /// </item>
        /// <item>
        /// Dans une application exécutable en utilisant WDDll.dll
        /// </item>
        /// <item>
        /// Dans une application ASP.Net - Sur serveur
        /// </item>
        /// <item>
        /// Dans une application ASP.Net - Utilisateur local
        /// </item>
        /// <item>
        /// Dans un projet .Net - Sur serveur
        /// </item>
        /// <item>
        /// Dans un projet .Net - Utilisateur local
        /// </item>
        /// </list> 
        /// </remarks>
        /// <param name="sCode">string :      
        ///     [IN/OUT]
        /// </param>
        /// <param name="bSilencieux">boolean :      
        ///     [IN/OUT]
        /// </param>
        /// <returns>string</returns>
        public static string verifieCodeSQL_Renvoyeranomalies(ref string sCode, ref bool bSilencieux) {
            WLangage.Runtime.LiaisonInstance.PrepareAppel();
            WLangage.Runtime.LiaisonInstance.AddParam(sCode);
            // The order of adding fixes the slots: sCode is 0 and bSilencieux is 1. These match
            // the pGetParam indexes read after the call.
            WLangage.Runtime.LiaisonInstance.AddParam(bSilencieux);
            WLangage.Runtime.LiaisonInstance.AppelMethodeStatique(K2_HyperfileManagerContexte.m_nContexte, 2121428529620568260ul, 458752u, 1);
            sCode = ((string)(WLangage.Runtime.LiaisonInstance.pGetParam(0)));
            // The bool cast unboxes the object in slot 1. A null there throws
            // NullReferenceException and a non-bool throws InvalidCastException, rather than
            // falling back to false.
            bSilencieux = ((bool)(WLangage.Runtime.LiaisonInstance.pGetParam(1)));
            object result = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(string));
            return ((string)(global::System.Convert.ChangeType(result, typeof(string))));
        }
    }
}
