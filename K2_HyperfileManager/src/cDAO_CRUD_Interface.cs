/*
 * Wraps a runtime-side object that inserts, updates, deletes and reads cDAO_record values, so .NET
 * code can call it. The public constructor allocates the runtime object and keeps its binding in
 * m_LiaisonInstance, and each crud_ method then calls a member of that object by name through the
 * binding. Every call runs the same prepare, add-parameters, call and read-back sequence. Records
 * passed by ref are replaced from slot 0 after each call, and the methods are virtual, so a
 * subclass can override any of them without going through the runtime.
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
    public class cDAO_CRUD_Interface {
        
        /// <summary>
        /// Every crud_ method calls through this binding, so it must be set before any of them
        /// runs. The InternalConstructor overload leaves it null, and a crud_ call on such an
        /// instance throws NullReferenceException.
        /// </summary>
        protected internal WLangage.Runtime.LiaisonInstance m_LiaisonInstance;

        static cDAO_CRUD_Interface() {
            // Runs before any member of this class is first used, so InitContexte is called before
            // m_nContexte is passed to AlloueInstance.
            K2_HyperfileManagerContexte.InitContexte();
        }
        
        /// <summary>
        /// Constructeur utilisé pour la valeur de retour
        /// </summary>
        protected internal cDAO_CRUD_Interface(WLangage.Runtime.InternalConstructor p) {
        }
        
        /// <summary>
        /// Constructeur utilisé pour les paramètres
        /// </summary>
        protected internal cDAO_CRUD_Interface(WLangage.Runtime.LiaisonInstance p) {
            // Shares an existing binding instead of allocating, so this wrapper acts on the
            // runtime object that binding already refers to.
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
        public cDAO_CRUD_Interface() {
            WLangage.Runtime.LiaisonInstance.PrepareAppel();
            // Nothing is queued after PrepareAppel, so the runtime instance of cDAO_CRUD_Interface
            // is allocated with no constructor arguments. The returned binding is kept for every
            // later crud_ call.
            this.m_LiaisonInstance = WLangage.Runtime.LiaisonInstance.AlloueInstance(K2_HyperfileManagerContexte.m_nContexte, "cDAO_CRUD_Interface", this);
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
        /// <param name="record">cDAO_record : [IN/OUT]</param>
        /// <returns>boolean</returns>
        public virtual bool crud_insertRecord(ref cDAO_record record) {
            WLangage.Runtime.LiaisonInstance.PrepareAppel();
            WLangage.Runtime.LiaisonInstance.AddParam(record);
            // Calls the runtime member by its name on this object's binding. The string must match
            // the runtime method's name exactly, because it is the only thing naming the target.
            this.m_LiaisonInstance.AppelMethodeInstance("crud_insertRecord", 1);
            // The record is read back from slot 0 after the call, so the caller's variable always
            // receives the object the runtime left in that slot. Whether it is the same instance
            // that was passed is up to the runtime.
            record = ((cDAO_record)(WLangage.Runtime.LiaisonInstance.pGetParam(0)));
            object result = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(bool));
            // bool is a value type, so ChangeType throws InvalidCastException on a null result.
            // The call succeeds only when the runtime returns a value.
            return ((bool)(global::System.Convert.ChangeType(result, typeof(bool))));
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
        /// <param name="record">cDAO_record : [IN/OUT]</param>
        /// <returns>boolean</returns>
        public virtual bool crud_updateRecord(ref cDAO_record record) {
            WLangage.Runtime.LiaisonInstance.PrepareAppel();
            WLangage.Runtime.LiaisonInstance.AddParam(record);
            // Same sequence as crud_insertRecord, naming crud_updateRecord, with the same slot-0
            // read-back and bool conversion rules.
            this.m_LiaisonInstance.AppelMethodeInstance("crud_updateRecord", 1);
            record = ((cDAO_record)(WLangage.Runtime.LiaisonInstance.pGetParam(0)));
            object result = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(bool));
            return ((bool)(global::System.Convert.ChangeType(result, typeof(bool))));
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
        /// <param name="record">cDAO_record : [IN/OUT]</param>
        /// <returns>boolean</returns>
        public virtual bool crud_deleteRecord(ref cDAO_record record) {
            WLangage.Runtime.LiaisonInstance.PrepareAppel();
            WLangage.Runtime.LiaisonInstance.AddParam(record);
            // Same sequence again, naming crud_deleteRecord. The caller's record variable is
            // reassigned after the call even if the runtime deleted what it refers to.
            this.m_LiaisonInstance.AppelMethodeInstance("crud_deleteRecord", 1);
            record = ((cDAO_record)(WLangage.Runtime.LiaisonInstance.pGetParam(0)));
            object result = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(bool));
            return ((bool)(global::System.Convert.ChangeType(result, typeof(bool))));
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
        /// <returns> cDAO_record</returns>
        public virtual cDAO_record crud_readRecord() {
            WLangage.Runtime.LiaisonInstance.PrepareAppel();
            // No parameter is queued, yet the call names the same runtime member as the ref
            // overload below, and both pass 1 as the second argument.
            this.m_LiaisonInstance.AppelMethodeInstance("crud_readRecord", 1);
            object result = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(cDAO_record));
            // The result comes only from the return value. cDAO_record is a reference type, so a
            // null result passes through ChangeType as null.
            return ((cDAO_record)(global::System.Convert.ChangeType(result, typeof(cDAO_record))));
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
        /// <param name="record">cDAO_record : [IN/OUT]</param>
        /// <returns> cDAO_record</returns>
        public virtual cDAO_record crud_readRecord(ref cDAO_record record) {
            WLangage.Runtime.LiaisonInstance.PrepareAppel();
            WLangage.Runtime.LiaisonInstance.AddParam(record);
            this.m_LiaisonInstance.AppelMethodeInstance("crud_readRecord", 1);
            // The record is both an argument and a by-ref result: the caller's variable is
            // reassigned from slot 0, while the method returns the separately read return value.
            // The two are fetched independently and need not be the same object.
            record = ((cDAO_record)(WLangage.Runtime.LiaisonInstance.pGetParam(0)));
            object result = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(cDAO_record));
            return ((cDAO_record)(global::System.Convert.ChangeType(result, typeof(cDAO_record))));
        }
    }
}
