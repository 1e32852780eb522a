/*
 * The register's item "order detail", on which the register link launches its actions. The
 * object holds nothing on the .NET side; it only names the item to the runtime.
 */
using System;
using System.Runtime.InteropServices;
using WLangage.Runtime;

namespace WL {
    [ComVisible(false)]
    public class cDLL_Item_OBJET_CommandeDetail {
        protected internal LiaisonInstance m_LiaisonInstance;

        static cDLL_Item_OBJET_CommandeDetail() {
            ObdaRiaContexte.InitContexte();
        }

        protected internal cDLL_Item_OBJET_CommandeDetail(LiaisonInstance liaison) {
            m_LiaisonInstance = liaison;
        }

        public cDLL_Item_OBJET_CommandeDetail() {
            LiaisonInstance.PrepareAppel();
            m_LiaisonInstance = LiaisonInstance.AlloueInstance(ObdaRiaContexte.m_nContexte, "cDLL_Item_OBJET_CommandeDetail", this);
        }
    }
}
