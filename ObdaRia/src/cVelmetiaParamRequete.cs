/*
 * The parameters of a register request, set as members of the runtime object rather than passed
 * as arguments: JsonObjetVelmetia carries the request's JSON.
 */
using System;
using System.Runtime.InteropServices;
using WLangage.Runtime;

namespace WL {
    [ComVisible(false)]
    public class cVelmetiaParamRequete {
        protected internal LiaisonInstance m_LiaisonInstance;

        /// <summary>
        /// Loads the ObdaRia context before any object is built, so AlloueInstance gets a real
        /// context id instead of -1.
        /// </summary>
        static cVelmetiaParamRequete() {
            ObdaRiaContexte.InitContexte();
        }

        /// <summary>
        /// Called by the registered factory when the runtime hands an object back; it binds to that
        /// existing object and allocates nothing.
        /// </summary>
        protected internal cVelmetiaParamRequete(LiaisonInstance liaison) {
            m_LiaisonInstance = liaison;
        }

        public cVelmetiaParamRequete() {
            // Clears leftover staged arguments, because AlloueInstance passes whatever is staged
            // to the new object's constructor.
            LiaisonInstance.PrepareAppel();
            m_LiaisonInstance = LiaisonInstance.AlloueInstance(ObdaRiaContexte.m_nContexte, "cVelmetiaParamRequete", this);
        }

        public string JsonObjetVelmetia {
            get {
                LiaisonInstance.PrepareAppel();
                m_LiaisonInstance.GetMembreInstance("JsonObjetVelmetia");
                object returned = LiaisonInstance.pGetReturnedValue(typeof(string));
                // A member that was never set reads back as null.
                return (string)Convert.ChangeType(returned, typeof(string));
            }
            set {
                LiaisonInstance.PrepareAppel();
                // The value must be staged before SetMembreInstance, which stores the first staged
                // argument.
                LiaisonInstance.AddParam(value);
                m_LiaisonInstance.SetMembreInstance("JsonObjetVelmetia");
            }
        }
    }
}
