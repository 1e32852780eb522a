/*
 * Runs one card debit on a payment terminal through the static Library wrapper, synchronously.
 * SendAmount pings the configured port, opens the library, builds a PosRequest message, sends it
 * and then polls for the reply with up to 80 seconds of sleeps, blocking the calling thread
 * throughout. The outcome lands in TransactionStatus, and TransactionTicket carries either the
 * holder ticket or, on failure, the French text GetExtendedResult picks for the reply's extended
 * result code. Both message handles are freed and the library closed on the sent and the not-sent
 * paths alike; Stop closes the library from outside. CommunicationStatus is never assigned here,
 * so callers go by TransactionStatus.
 */
using ElneTro.Common;
using ElneTro.UI.ViewModel;
using System;

namespace ElneTro.UI.Component.Terminal.Nepting
{
    public class S300 : ITerminal
    {
        public CommunicationStatus CommunicationStatus { get; set; }
        public TransactionStatus TransactionStatus { get; set; }

        public string CardNumber { get; set; }
        public string TransactionId { get; set; }
        public string TransactionTicket { get; set; }

        public S300()
        {

        }

        /// <summary>
        /// Does nothing; all setup happens inside SendAmount.
        /// </summary>
        public void Init()
        {

        }

        public void SendAmount(Cart cart)
        {
            // The ticket is reset first so a ticket from an earlier sale never survives into this
            // one.
            TransactionStatus = TransactionStatus.InProgress;
            TransactionTicket = null;

            // Port and terminal number are read from settings on each call, so a change takes
            // effect at the next sale.
            string port = Param.Instance.TER_PORT;
            string terNumber = Param.Instance.TER_NUMBER;


            // A non-zero ping result aborts before the library is opened, so nothing has to be
            // freed or closed; TransactionTicket stays null.
            if(Library.doPing(port) != 0)
            {
                TransactionStatus = TransactionStatus.Aborted;
                return;
            }

            Library.InitNepLib(port);

            // Fourteen digits of local time to the second followed by TER_NUMBER, so two sales on
            // the same terminal within one second get the same id.
            TransactionId = DateTime.Now.ToString("yyyyMMddHHmmss") + terNumber;

            // message_aller carries the request and message_retour receives the reply; both are
            // freed on each of the two paths below.
            var message_aller = Library.CreateNepMessage();
            var message_retour = Library.CreateNepMessage();

            Library.SetNepField(message_aller, "MESSAGE_NAME", "PosRequest");
            Library.SetNepField(message_aller, "MESSAGE_TYPE", "Debit");
            Library.SetNepField(message_aller, "MEAN_OF_PAYMENT", "Carte");
            // MESSAGE_ID is the constant "1" for every request; the per-sale identity travels in
            // MERCHANT_TRS_ID.
            Library.SetNepField(message_aller, "MESSAGE_ID", "1");
            // Amount in cents, truncated, which matches CURRENCY_FRACTION 2: 19.99 gives 1999 and
            // 19.999 also gives 1999.
            Library.SetNepField(message_aller, "AMOUNT", ((int)(cart.Amount * 100)).ToString());
            // The numeric currency code is sent together with the alphabetic EUR below.
            Library.SetNepField(message_aller, "CURRENCY_CODE", "978");
            Library.SetNepField(message_aller, "CURRENCY_FRACTION", "2");
            Library.SetNepField(message_aller, "CURRENCY_ALPHA", "EUR");
            Library.SetNepField(message_aller, "IS_CARD_REMOVAL_BEFORE_RESPONSE", "0");
            Library.SetNepField(message_aller, "POS_CAPABILITIES", "20011");
            Library.SetNepField(message_aller, "POS_NUMBER", terNumber);
            Library.SetNepField(message_aller, "MERCHANT_TRS_ID", TransactionId);

            // A return value of 1 means the request was sent. Any other value falls through to the
            // cleanup at the end, which frees both messages.
            if (Library.SendNepMessage(message_aller) == 1)
            {
                int etape = 0;
                int nbEssaisMax = 40;

                // One receive before the loop, then up to 40 more, each after a 2-second sleep: at
                // most 41 receives and 80 seconds of sleeping, plus however long each receive
                // waits. Polling stops as soon as the reply has a MESSAGE_NAME; if it never does,
                // the fields below are read from whatever message_retour holds.
                Library.ReceiveNepMessage(message_retour, 1000);

                while (string.IsNullOrEmpty(Library.GetNepField2(message_retour, "MESSAGE_NAME")) && etape < nbEssaisMax)
                {
                    System.Threading.Thread.Sleep(2000);
                    Library.ReceiveNepMessage(message_retour, 1000);
                    etape++;
                }

                string MESSAGE_NAME, MESSAGE_TYPE, GLOBAL_STATUS, EXTENDED_RESULT, HANDWRITTEN_TICKET, MERCHANT_TICKET,
                    HOLDER_TICKET, LOCAL_TIMESTAMP, APPLICATION_NAME, SCHEME, ENTRY_MODE, TEST_INDICATOR, SIGNATURE_REQUIRED,
                    CHQ_TRACK, AUTHORIZATION_NUMBER, POS_FINAL_AMOUNT, TERMINAL_SN;


                // Reply fields are read while message_retour is still allocated; the frees below
                // release it.
                MESSAGE_NAME = Library.GetNepField2(message_retour, "MESSAGE_NAME");
                MESSAGE_TYPE = Library.GetNepField2(message_retour, "MESSAGE_TYPE");
                GLOBAL_STATUS = Library.GetNepField2(message_retour, "GLOBAL_STATUS");
                EXTENDED_RESULT = Library.GetNepField2(message_retour, "EXTENDED_RESULT");
                HANDWRITTEN_TICKET = Library.GetNepField2(message_retour, "HANDWRITTEN_TICKET");
                MERCHANT_TICKET = Library.GetNepField2(message_retour, "MERCHANT_TICKET");
                HOLDER_TICKET = Library.GetNepField2(message_retour, "HOLDER_TICKET");
                LOCAL_TIMESTAMP = Library.GetNepField2(message_retour, "LOCAL_TIMESTAMP");
                APPLICATION_NAME = Library.GetNepField2(message_retour, "APPLICATION_NAME");
                SCHEME = Library.GetNepField2(message_retour, "SCHEME");
                ENTRY_MODE = Library.GetNepField2(message_retour, "ENTRY_MODE");
                TEST_INDICATOR = Library.GetNepField2(message_retour, "TEST_INDICATOR");
                SIGNATURE_REQUIRED = Library.GetNepField2(message_retour, "SIGNATURE_REQUIRED");
                CHQ_TRACK = Library.GetNepField2(message_retour, "CHQ_TRACK");
                AUTHORIZATION_NUMBER = Library.GetNepField2(message_retour, "AUTHORIZATION_NUMBER");
                POS_FINAL_AMOUNT = Library.GetNepField2(message_retour, "POS_FINAL_AMOUNT");
                TERMINAL_SN = Library.GetNepField2(message_retour, "TERMINAL_SN");

                // Freeing and closing happen before the result is judged; the decision below uses
                // only the strings already read.
                Library.FreeNepMessage(message_aller);
                Library.FreeNepMessage(message_retour);
                Library.CloseNepLib();

                // Only the exact string "1" counts as success; on success a missing holder ticket
                // leaves TransactionTicket null.
                if (GLOBAL_STATUS == "1")
                {
                    if (!string.IsNullOrEmpty(HOLDER_TICKET))
                        TransactionTicket = HOLDER_TICKET;

                    TransactionStatus = TransactionStatus.Completed;
                }
                else
                {
                    // On failure TransactionTicket holds a readable error instead of a receipt; a
                    // code GetExtendedResult doesn't list, or null or empty, gives an empty
                    // string.
                    TransactionTicket = GetExtendedResult(EXTENDED_RESULT);
                    TransactionStatus = TransactionStatus.Aborted;
                }

                return;
            }

            Library.FreeNepMessage(message_aller);
            Library.FreeNepMessage(message_retour);
            Library.CloseNepLib();

            // Reached when SendNepMessage returns anything but 1; the sale is reported as Aborted
            // with TransactionTicket still null.
            TransactionStatus = TransactionStatus.Aborted;
        }

        /// <summary>
        /// Closes the library and marks the sale aborted; it frees no message handles, which
        /// SendAmount owns, and leaves CommunicationStatus untouched.
        /// </summary>
        public void Stop()
        {
            Library.CloseNepLib();

            TransactionStatus = TransactionStatus.Aborted;
        }

        /// <summary>
        /// Maps the reply's EXTENDED_RESULT code, compared as an exact string, to an upper-case
        /// French message for TransactionTicket. Codes come in blocks (0 to 40, 60 to 66, 70 to 72,
        /// 80 to 81, 90 to 92, 101 to 118, 1000 to 1004); anything outside them, a padded form such
        /// as "07", null or empty falls to the default.
        /// </summary>
        private string GetExtendedResult(string result)
        {
            switch (result)
            {
                case "0":
                    return "ERREUR INCONNUE";
                case "1":
                    return "L'OPERATION N'A PAS ABOUTI MAIS AUCUNE INFORMATION N'A ETE MODIFIEE EN BASE";
                case "2":
                    return "L'OPERATION A ETE ACCEPTEE PAR LE SERVEUR";
                case "3":
                    return "L'OPERATION A ETE REFUSEE PAR LE SERVEUR";
                case "4":
                    return "ERREUR TECHNIQUE";
                case "5":
                    return "ERREUR GRAVE";
                case "6":
                    return "UN PARAMETRE NON OPTIONNEL EST MANQUANT";
                case "7":
                    return "LE FORMAT DE LA REQUETE EST INCORRECT";
                case "8":
                    return "L'OPERATION N'A PAS ABOUTI MAIS DES INFORMATIONS ONT ETE MODIFIEES EN BASE";
                case "9":
                    return "UN NOUVEAU LOGIN EST NECESSAIRE AVANT DE REPETER L'OPERATION";
                case "10":
                    return "TRANSACTION ACCEPTEE SANS AUTORISATION";
                case "11":
                    return "TRANSACTION ACCEPTEE AVEC AUTORISATION";
                case "12":
                    return "LA DEVISE N'EST PAS SUPPORTEE PAR LE CONTRAT";
                case "13":
                    return "INFORMATION CONTEXTUELLE INCORRECTE";
                case "14":
                    return "TRANSACTION NON PERMISE";
                case "15":
                    return "LONGUEUR DU PAN INCORRECTE";
                case "16":
                    return "LONGUEUR DE LA CLE DE LUHN INCORRECTE";
                case "17":
                    return "DATE DE FIN DE VALIDITE EXPIREE";
                case "18":
                    return "BIN INTERDIT";
                case "19":
                    return "BIN REFUSE";
                case "20":
                    return "CARTE INTERDITE";
                case "21":
                    return "CARTE REFUSEE";
                case "22":
                    return "INCIDENT D'AUTORISATION";
                case "23":
                    return "REFUS D'AUTORISATION";
                case "24":
                    return "CARTE INTERDITE SUITE A L'AUTORISATION";
                case "25":
                    return "MONTANT TROP ELEVE";
                case "26":
                    return "MONTANT TROP FAIBLE";
                case "27":
                    return "TRANSACTION A ANNULER NON TROUVEE";
                case "28":
                    return "TRANSACTION A ANNULER DEJA ANNULEE";
                case "29":
                    return "DATE DE VALIDITE NON ATTEINTE";
                case "30":
                    return "ABANDON";
                case "31":
                    return "ABANDON CAISSE";
                case "32":
                    return "CRYPTOGRAMME INVALIDE";
                case "33":
                    return "CARTE ARRACHEE";
                case "34":
                    return "TRANSACTION EFFECTUEE EN MODE DEGRADE";
                case "35":
                    return "CARTE ETRANGERE (3xCB only)";
                case "36":
                    return "AID NON TELE-PARAMETRE (3xCB only)";
                case "37":
                    return "DERNIERE ECHEANCE ULTERIEURE A LA DATE DE FIN DE VALIDITE (3xCB only)";
                case "38":
                    return "BIN NON TELE-PARAMETRE (3xCB only)";
                case "39":
                    return "CARTE MUETTE";
                case "40":
                    return "AUTHENTIFICATION 3D SECURE (epay only)";
                case "60":
                    return "MOT DE PASSE OU NOM D'UTILISATEUR INCORRECT";
                case "61":
                    return "COMPTE BLOQUE";
                case "62":
                    return "JETON TEMPORAIRE EXPIRE";
                case "63":
                    return "ERREUR TECHNIQUE D'AUTHENTIFICATION";
                case "64":
                    return "COMPTE COMMERCANT INCONNU";
                case "65":
                    return "NIVEAU DE PRIVILEGE REQUIS INSUFFISANT";
                case "66":
                    return "LA DATE DE VALIDITE DU MOT DE PASSE A EXPIRE";
                case "70":
                    return "TERMINAL INCONNU";
                case "71":
                    return "MODELE DE TERMINAL INCONNU";
                case "72":
                    return "TERMINAL INACTIF";
                case "80":
                    return "ILOT INCONNU";
                case "81":
                    return "ILOT NON RENSEIGNE";
                case "90":
                    return "CLE CRYPTOGRAPHIQUE INCONNUE";
                case "91":
                    return "PROBLEME D'INTEGRITE DE MESSAGE ENTRE LE TERMINAL ET LE SERVEUR";
                case "92":
                    return "PROBLEME DE SIGNATURE DE MESSAGE (epay only)";
                case "101":
                    return "OBJET EXISTANT DEJA DANS LE SYSTEME";
                case "102":
                    return "OPERATION DEMANDEE INTERDITE";
                case "103":
                    return "ACTIVATION DE CONTRAT EN ECHEC";
                case "104":
                    return "TIMEOUT SDK/DLL";
                case "105":
                    return "PROBLEME DE CONNEXION AU TERMINAL";
                case "106":
                    return "PROBLEME DE COMMUNICATION ENTRE LE TERMINAL ET LA CAISSE DETECTE PAR LA DLL OU LE SDK";
                case "107":
                    return "REQUETE DEJA EN COURS DANS LE TERMINAL";
                case "108":
                    return "PROBLEME DE CONNEXION AU SERVEUR MONETIQUE";
                case "109":
                    return "REFERENCE DE DOSSIER INCONNUE (PLBS only)";
                case "110":
                    return "DOSSIER NON CLOTURE (PLBS only)";
                case "111":
                    return "TIMEOUT SDK SUR LE MESSAGE DE FINALISATION";
                case "112":
                    return "CONDITIONS DE MODE DEGRADE NON REUNIES";
                case "113":
                    return "REFERENCE DE TRANSACTION INVALIDE";
                case "114":
                    return "DONNEES PRIVEES INVALIDES";
                case "115":
                    return "LE DERNIER MESSAGE SERVEUR N'A PAS ETE RECU PAR LE TERMINAL";
                case "116":
                    return "TIMEOUT SUR DIALOGUE SERVEUR MONETIQUE";
                case "117":
                    return "PROBLEME DE COMMUNICATION ENTRE LE TERMINAL ET LA CAISSE DETECTE PAR LE TERMINAL";
                case "118":
                    return "PROBLEME DE COMMUNICATION ENTRE LE TERMINAL ET UN PERIPHERIQUE (CHEQUE PAR EXEMPLE)";
                case "1000":
                    return "PROBLEME DE CONNEXION AVEC LE LECTEUR (SDK mobile only)";
                case "1001":
                    return "PROBLEME DE CONNEXION AVEC LE SERVEUR MONETIQUE (SDK mobile only)";
                case "1002":
                    return "RISQUE DE DESYNCHRONISATION ENTRE LA CAISSE ET LE SERVEUR MONETIQUE (SDK mobile only)";
                case "1003":
                    return "BLUETOOTH INACTIF (SDK mobile only)";
                case "1004":
                    return "PROCESSUS DE MIGRATION SPM20 DU CLIENT FAPI VERS CLIENT NEPTING ENCLENCHE (SDK mobile only)";
                default:
                    return string.Empty;
            }
        }
    }
}
