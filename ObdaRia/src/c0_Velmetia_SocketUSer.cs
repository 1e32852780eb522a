/*
 * Exposes a port, an address, a login and a token as properties of a .NET class that stores no
 * values itself: every get, set and ToString forwards by member name to an instance in the host
 * runtime held in m_LiaisonInstance. The static constructor sets up the shared context before any
 * instance exists, and the public constructor then allocates the runtime instance in that context.
 * Every call follows one order: PrepareAppel, then a parameter pushed and a member set, or a
 * member read and its returned value fetched and converted.
 */
using System;
using System.Runtime.InteropServices;
using WLangage.Runtime;

namespace WL {
    [ComVisible(false)]
    public class c0_Velmetia_SocketUSer {
        /// <summary>
        /// Stays null after the InternalConstructor overload, so any property or ToString on such
        /// an object throws NullReferenceException until it is assigned.
        /// </summary>
        protected internal LiaisonInstance m_LiaisonInstance;

        /// <summary>
        /// Runs once before first use, so m_nContexte is ready when the public constructor reads
        /// it.
        /// </summary>
        static c0_Velmetia_SocketUSer() {
            ObdaRiaContexte.InitContexte();
        }

        protected internal c0_Velmetia_SocketUSer(InternalConstructor marker) {
        }

        /// <summary>
        /// Wraps an existing runtime instance instead of allocating a new one.
        /// </summary>
        protected internal c0_Velmetia_SocketUSer(LiaisonInstance liaison) {
            m_LiaisonInstance = liaison;
        }

        public c0_Velmetia_SocketUSer() {
            LiaisonInstance.PrepareAppel();
            // The runtime class is looked up by this string, so renaming the C# class leaves it
            // unchanged.
            m_LiaisonInstance = LiaisonInstance.AlloueInstance(ObdaRiaContexte.m_nContexte, "c0_Velmetia_SocketUSer", this);
        }

        public int m_nPOrtSocketComVelmetia {
            get {
                LiaisonInstance.PrepareAppel();
                m_LiaisonInstance.GetMembreInstance("m_nPOrtSocketComVelmetia");
                // The result arrives as object; Convert.ChangeType turns a returned string "8080"
                // into 8080, but a null result throws here.
                object returned = LiaisonInstance.pGetReturnedValue(typeof(int));
                return (int)Convert.ChangeType(returned, typeof(int));
            }
            set {
                LiaisonInstance.PrepareAppel();
                // The value must be pushed before SetMembreInstance names the member it goes to.
                LiaisonInstance.AddParam(value);
                m_LiaisonInstance.SetMembreInstance("m_nPOrtSocketComVelmetia");
            }
        }

        public string m_sAdresseIpVelmetia {
            get {
                LiaisonInstance.PrepareAppel();
                m_LiaisonInstance.GetMembreInstance("m_sAdresseIpVelmetia");
                object returned = LiaisonInstance.pGetReturnedValue(typeof(string));
                return (string)Convert.ChangeType(returned, typeof(string));
            }
            set {
                LiaisonInstance.PrepareAppel();
                LiaisonInstance.AddParam(value);
                m_LiaisonInstance.SetMembreInstance("m_sAdresseIpVelmetia");
            }
        }

        public string m_sLogin {
            get {
                LiaisonInstance.PrepareAppel();
                m_LiaisonInstance.GetMembreInstance("m_sLogin");
                object returned = LiaisonInstance.pGetReturnedValue(typeof(string));
                return (string)Convert.ChangeType(returned, typeof(string));
            }
            set {
                LiaisonInstance.PrepareAppel();
                LiaisonInstance.AddParam(value);
                m_LiaisonInstance.SetMembreInstance("m_sLogin");
            }
        }

        public string m_sToken {
            get {
                LiaisonInstance.PrepareAppel();
                m_LiaisonInstance.GetMembreInstance("m_sToken");
                object returned = LiaisonInstance.pGetReturnedValue(typeof(string));
                return (string)Convert.ChangeType(returned, typeof(string));
            }
            set {
                LiaisonInstance.PrepareAppel();
                LiaisonInstance.AddParam(value);
                m_LiaisonInstance.SetMembreInstance("m_sToken");
            }
        }

        /// <summary>
        /// Being declared new, this hides object.ToString, so a call made through an object
        /// reference gets the default .NET text, not the runtime's.
        /// </summary>
        public new string ToString() {
            LiaisonInstance.PrepareAppel();
            m_LiaisonInstance.AppelMethodeInstance("ToString", 1);
            object returned = LiaisonInstance.pGetReturnedValue(typeof(string));
            return (string)Convert.ChangeType(returned, typeof(string));
        }
    }
}
