/*
 * The register link's procedures, as static methods: set the register's connection, look a
 * customer up by code, and launch an action (here the creation of an order) on the register. Each
 * call stages its arguments, names the runtime procedure by its numeric id, reads the by-ref
 * arguments back by position and converts the result.
 */
using System;
using System.Runtime.InteropServices;
using WLangage.Runtime;

namespace WL {
    [ComVisible(false)]
    public static class c0_Main {
        static c0_Main() {
            ObdaRiaContexte.InitContexte();
        }

        public static void setParmaConnexionVelmetia(ref string sServeur, ref int nPort, ref string sUser, ref string sPassword, ref string sBase) {
            LiaisonInstance.PrepareAppel();
            LiaisonInstance.AddParam(sServeur);
            LiaisonInstance.AddParam(nPort);
            LiaisonInstance.AddParam(sUser);
            LiaisonInstance.AddParam(sPassword);
            LiaisonInstance.AddParam(sBase);
            LiaisonInstance.AppelMethodeStatique(ObdaRiaContexte.m_nContexte, 2290000000000000001ul, 458752u, 0);
            sServeur = (string)LiaisonInstance.pGetParam(0);
            nPort = (int)LiaisonInstance.pGetParam(1);
            sUser = (string)LiaisonInstance.pGetParam(2);
            sPassword = (string)LiaisonInstance.pGetParam(3);
            sBase = (string)LiaisonInstance.pGetParam(4);
        }

        /// <summary>
        /// The customers with this code as {"customers":[...]}, or the text "null".
        /// </summary>
        public static string KII_getClientVelmetia__AsJsonElneTrocustomers_byCodeClientVelmetia(ref string sCodeClient) {
            LiaisonInstance.PrepareAppel();
            LiaisonInstance.AddParam(sCodeClient);
            LiaisonInstance.AppelMethodeStatique(ObdaRiaContexte.m_nContexte, 2290000000000000002ul, 458752u, 1);
            sCodeClient = (string)LiaisonInstance.pGetParam(0);
            object returned = LiaisonInstance.pGetReturnedValue(typeof(string));
            return (string)Convert.ChangeType(returned, typeof(string));
        }

        public static string getValeurActionCreation() {
            LiaisonInstance.PrepareAppel();
            LiaisonInstance.AppelMethodeStatique(ObdaRiaContexte.m_nContexte, 2290000000000000003ul, 458752u, 1);
            object returned = LiaisonInstance.pGetReturnedValue(typeof(string));
            return (string)Convert.ChangeType(returned, typeof(string));
        }

        /// <summary>
        /// Runs the action on the item with the request's JSON; the register answers in JSON.
        /// </summary>
        public static string KII_LanceActionVelmetia(cDLL_Item_OBJET_CommandeDetail oItem, ref string sValeurAction, cVelmetiaParamRequete oParam) {
            LiaisonInstance.PrepareAppel();
            LiaisonInstance.AddParam(oItem);
            LiaisonInstance.AddParam(sValeurAction);
            LiaisonInstance.AddParam(oParam);
            LiaisonInstance.AppelMethodeStatique(ObdaRiaContexte.m_nContexte, 2290000000000000004ul, 458752u, 1);
            sValeurAction = (string)LiaisonInstance.pGetParam(1);
            object returned = LiaisonInstance.pGetReturnedValue(typeof(string));
            return (string)Convert.ChangeType(returned, typeof(string));
        }
    }
}
