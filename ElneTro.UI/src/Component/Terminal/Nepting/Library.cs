#region References

using System;
using System.Runtime.InteropServices;

#endregion

namespace ElneTro.UI.Component.Terminal.Nepting
{
    #region NepTag

    /// <summary>
    /// Defines all tags used by the Nepting solution.
    /// </summary>
    public static class NepTag
    {
        /// <summary>
        /// Describe the point of sale terminal supplier
        /// </summary>
        public const String TERMINAL_SUPPLIER = "TERMINAL_SUPPLIER";

        /// <summary>
        /// Describe the point of sale terminal model
        /// </summary>
        public const String TERMINAL_MODEL = "TERMINAL_MODEL";

        /// <summary>
        /// Serial number of the point of sale terminal
        /// </summary>
        public const String TERMINAL_SN = "TERMINAL_SN";

        /// <summary>
        /// Version control of product which connects to Nepting
        /// </summary>
        public const String CLIENT_VERSION = "CLIENT_VERSION";

        /// <summary>
        /// Version control of POS software
        /// </summary>
        public const String TERMINAL_FW = "TERMINAL_FW";

        /// <summary>
        /// Contains the message name
        /// </summary>
        public static string MESSAGE_NAME = "MESSAGE_NAME";

        /// <summary>
        /// Request used by the point of sale terminal to interact with EFT
        /// </summary>
        public static string PosRequest = "PosRequest";

        /// <summary>
        /// Answer of the EFT to the "PosRequest" message
        /// </summary>
        public static string PosResponse = "PosResponse";

        /// <summary>
        /// Request used by the EFT in order to interact with POS terminal. A "EftRequest" message is exchanged between an EFT and a point of sale terminal when a transaction is in progress 
        /// </summary>
        public static string EftRequest = "EftRequest";

        /// <summary>
        /// Answer of the EFT POS to the "EftRequest" message
        /// </summary>
        public static string EftResponse = "EftResponse";

        /// <summary>
        /// Request used by the point of sale terminal to cancel the current operation
        /// </summary>
        public static string PosAbort = "PosAbort";

        /// <summary>
        /// Request used by the point of sale terminal to know the current status of the EFT POS
        /// </summary>
        public static string PosStatus = "PosStatus";

        /// <summary>
        /// Request sent by the EFT to check its connection with the POS
        /// </summary>
        public static string SrvRequest = "SrvRequest";

        /// <summary>
        /// Answer of the POS to the "SrvRequest" message
        /// </summary>
        public static string SrvResponse = "SrvResponse";

        /// <summary>
        /// Request sent by the point of sale terminal to check its connection with the EFT
        /// </summary>
        public static string PosPing = "PosPing";

        /// <summary>
        /// Message type
        /// </summary>
        public static string MESSAGE_TYPE = "MESSAGE_TYPE";

        /// <summary>
        /// Describes the "Login" transaction
        /// </summary>
        public static string Login = "Login";

        /// <summary>
        /// Describes the "Logout" transaction
        /// </summary>
        public static string Logout = "Logout";

        /// <summary>
        /// Describes the "ReprintLastTrs" transaction
        /// </summary>
        public static string ReprintLastTrs = "ReprintLastTrs";

        /// <summary>
        /// Describes the "Reprint" transaction
        /// </summary>
        public static string Reprint = "Reprint";

        /// <summary>
        /// Describes the "Reconciliation" transaction
        /// </summary>
        public static string Reconciliation = "Reconciliation";

        /// <summary>
        /// Describes the "RemoteParameterization" transaction
        /// </summary>
        public static string RemoteParameterization = "RemoteParameterization";

        /// <summary>
        /// Describes the "Debit" transaction
        /// </summary>
        public static string Debit = "Debit";

        /// <summary>
        /// Describes the "DebitDiffered" transaction
        /// </summary>
        public static string DebitDiffered = "Debit_Differed";

        /// <summary>
        /// Describes the "Billing" transaction
        /// </summary>
        public static string Billing = "Billing";

        /// <summary>
        /// Describes the "Refund" transaction
        /// </summary>
        public static string Refund = "Refund";

        /// <summary>
        /// Describes the "Reversal" transaction
        /// </summary>
        public static string Reversal = "Reversal";

        /// <summary>
        /// Describes the "ReversalDebit" transaction
        /// </summary>
        public static string ReversalDebit = "Reversal_Debit";

        /// <summary>
        /// Describes the "ReversalBilling" transaction
        /// </summary>
        public static string ReversalBilling = "Reversal_Billing";

        /// <summary>
        /// Describes the "ReversalRefund" transaction
        /// </summary>
        public static string ReversalRefund = "Reversal_Refund";

        /// <summary>
        /// Describes the "ReversalCashAdvance" transaction
        /// </summary>
        public static string ReversalCashAdvance = "Reversal_Cash_Advance";

        /// <summary>
        /// Describes the "CashAdvance" transaction
        /// </summary>
        public static string CashAdvance = "Cash_Advance";

        /// <summary>
        /// Describes the "Balance" transaction
        /// </summary>
        public static string Balance = "Balance";

        /// <summary>
        /// Describes the "Abort" transaction
        /// </summary>
        public static string Abort = "Abort";

        /// <summary>
        /// Describes the "PosDisplay" interaction
        /// </summary>
        public static string PosDisplay = "PosDisplay";

        /// <summary>
        /// Describes the "PosQuestion" interaction
        /// </summary>
        public static string PosQuestion = "PosQuestion";

        /// <summary>
        /// Describes the "PosEntry" interaction
        /// </summary>
        public static string PosEntry = "PosEntry";

        /// <summary>
        /// Describes the "PosMenu" interaction
        /// </summary>
        public static string PosMenu = "PosMenu";

        /// <summary>
        /// Describes the "PosPrint" interaction
        /// </summary>
        public static string PosPrint = "PosPrint";

        /// <summary>
        /// Describes the "GetData" message
        /// </summary>
        public static string GetData = "GetData";

        /// <summary>
        /// Describes the "Unknown" transaction
        /// </summary>
        public static string Unknown = "Unknown";

        /// <summary>
        /// Describes the "LastTransaction" transaction
        /// </summary>
        public static string LastTransaction = "LastTransaction";

        /// <summary>
        /// Describes the "InitialReservation" transaction
        /// </summary>
        public static string InitialReservation = "InitialReservation";

        /// <summary>
        /// Describes the "Authent" transaction
        /// </summary>
        public static string Authent = "Authent";

        /// <summary>
        /// Contains the message id
        /// </summary>
        public static string MESSAGE_ID = "MESSAGE_ID";

        /// <summary>
        /// Login associated with the solution
        /// </summary>
        public static string USER = "USER";

        /// <summary>
        /// Password associated with the solution
        /// </summary>
        public static string PASSWORD = "PASSWORD";

        /// <summary>
        /// Nepting solution URL on which to connect
        /// </summary>
        public static string WEB_SERVICE_URL = "WEB_SERVICE_URL";

        /// <summary>
        /// Identifier of the point of sale terminal provided by the retailer
        /// </summary>
        public static string MERCHANT_CODE = "MERCHANT_CODE";

        /// <summary>
        /// EFT software version
        /// </summary>
        public static string EFT_NUMBER = "EFT_NUMBER";

        /// <summary>
        /// Sequential counter of operations managed by point of sale terminal. This counter is incremented after each operation.This counter is reset to '000000' after the end of the day's transactions batch.
        /// </summary>
        public static string POS_NUMBER = "POS_NUMBER";

        /// <summary>
        /// Identifier of the cashier who performed transaction
        /// </summary>
        public static string CASHIER_ID = "CASHIER_ID";

        /// <summary>
        /// Contains transaction status
        /// </summary>
        public static string GLOBAL_STATUS = "GLOBAL_STATUS";

        /// <summary>
        /// Contains POS specific return codes in the form: EFT SOFTWARE RESULT.POS SOFTWARE RESULT When no specific error is triggered in POS software, only the EFT SOFTWARE RESULT field is returned.
        /// </summary>
        public static string EXTENDED_RESULT = "EXTENDED_RESULT";

        /// <summary>
        /// Alias or token of the PAN or account. In order to authorize tokenization use: PosCapabilities.Tokenization.Disactivated. Token TIB is not included in this tag.
        /// </summary>
        public static string TOKEN = "TOKEN";

        /// <summary>
        /// Numeric currency code (ISO 4217)
        /// </summary>
        public static string CURRENCY_CODE = "CURRENCY_CODE";

        /// <summary>
        /// Currency fraction digits (ISO 4217)
        /// </summary>
        public static string CURRENCY_FRACTION = "CURRENCY_FRACTION";

        /// <summary>
        /// Alpha currency code (ISO 4217)
        /// </summary>
        public static string CURRENCY_ALPHA = "CURRENCY_ALPHA";

        /// <summary>
        /// Including the transaction currency fraction digits.
        /// </summary>
        public static string AMOUNT = "AMOUNT";

        /// <summary>
        /// Information about online transactions. It is added to WS when TERMINAL_STANDIN is active.
        /// </summary>
        public static string IS_FORCED_CALL = "IS_FORCED_CALL";

        /// <summary>
        /// Identifier of the point of sale terminal transaction
        /// </summary>
        public static string MERCHANT_TRS_ID = "MERCHANT_TRS_ID";

        /// <summary>
        /// Identify the reversed POS transaction
        /// </summary>
        public static string REF_MERCHANT_TRS_ID = "REF_MERCHANT_TRS_ID";

        /// <summary>
        /// Used for transaction verification
        /// </summary>
        public static string RESERVATION_ID = "RESERVATION_ID";

        /// <summary>
        /// Means of payment used during the transaction
        /// </summary>
        public static string MEAN_OF_PAYMENT = "MEAN_OF_PAYMENT";

        /// <summary>
        /// Card payment
        /// </summary>
        public static string Carte = "Carte";

        /// <summary>
        /// Cheque payment
        /// </summary>
        public static string Cheque = "Cheque";

        /// <summary>
        /// Mandatory identifier holder in case of use of a "Conecs" fidelity solution. To remove the systematic request of authentication COMMON_ACTIVATION_FLAGS = 1 (automatic return to POS)
        /// </summary>
        public static string AUTHENT_ID1 = "AUTHENT_ID1";

        /// <summary>
        /// Optional identifier holder in case of use of a "Conecs" fidelity solution
        /// </summary>
        public static string AUTHENT_ID2 = "AUTHENT_ID2";

        /// <summary>
        /// Fingerprint for the supported triplet (TRS_TYPE, EXTENDED_AMOUNT1, EXTENDED_AMOUNT2) within this transaction. Signature is not used if the field is not present. The index of the signature must be consistent with indexes of triplets (repeatable field).
        /// </summary>
        public static string AUTHENT_SIGN = "AUTHENT_SIGN";

        /// <summary>
        /// Track type + PAN + expirate date + service code + CARD_SEQUENCE tag if gived
        /// </summary>
        public static string CHQ_TRACK = "CHQ_TRACK";
        /// <summary>
        /// The fields up to SMS_TICKET carry no description. Each holds its own name as the value.
        /// </summary>
        public static string CHQ_RLMC = "CHQ_RLMC";
        public static string HANDWRITTEN_TICKET = "HANDWRITTEN_TICKET";
        public static string HOLDER_TICKET = "HOLDER_TICKET";

        /// <summary>
        /// Merchant ticket (whether PRINT_MERCHANT_TICKET is active)
        /// </summary>
        public static string MERCHANT_TICKET = "MERCHANT_TICKET";
        public static string SMS_TICKET = "SMS_TICKET";
        public static string LOCAL_TIMESTAMP = "LOCAL_TIMESTAMP";


        /// <summary>
        /// Application
        /// </summary>
        public static string APPLICATION_NAME = "APPLICATION_NAME";

        /// <summary>
        /// Payment card network
        /// </summary>
        public static string SCHEME = "SCHEME";

        /// <summary>
        /// Input mode
        /// </summary>
        public static string ENTRY_MODE = "ENTRY_MODE";

        /// <summary>
        /// Test cards indicator
        /// </summary>
        public static string TEST_INDICATOR = "TEST_INDICATOR";

        /// <summary>
        /// Signature requirement
        /// </summary>
        public static string SIGNATURE_REQUIRED = "SIGNATURE_REQUIRED";

        /// <summary>
        /// Reference of the operation for the card
        /// </summary>
        public static string AUTHORIZATION_NUMBER = "AUTHORIZATION_NUMBER";

        /// <summary>
        /// Response code from acquirer. Refer to: Authorization response codes
        /// </summary>
        public static string AUTH_RESPONSE_CODE = "AUTH_RESPONSE_CODE";

        /// <summary>
        /// Amount returned by the POS software
        /// </summary>
        public static string POS_FINAL_AMOUNT = "POS_FINAL_AMOUNT";

        /// <summary>
        /// Text to display
        /// </summary>
        public static string TEXT = "TEXT";

        /// <summary>
        /// Timeout associated with display
        /// </summary>
        public static string TIMEOUT = "TIMEOUT";

        /// <summary>
        /// Text entered by the point of sale terminal requestor
        /// </summary>
        public static string INPUT_TEXT = "INPUT_TEXT";

        /// <summary>
        /// Specifies if the entered code is confidential or not
        /// </summary>
        public static string AUTH_NEEDED = "AUTH_NEEDED";

        /// <summary>
        /// Specifies the minimum size of the entered data
        /// </summary>
        public static string MIN_LENGTH = "MIN_LENGTH";

        /// <summary>
        /// Specifies the maximum size of the entered data
        /// </summary>
        public static string MAX_LENGTH = "MAX_LENGTH";

        /// <summary>
        /// Indicates the number of transactions taken offline, awaiting sending to the host. The variable is always present if the point of sale terminal selects the function with the parameter "TERMINAL_STANDIN" = 1. The value can be '0'.
        /// </summary>
        public static string OFFLINE_TRS_COUNT = "OFFLINE_TRS_COUNT";

        /// <summary>
        /// Masked card number. This field is sent only if supported by the acquirer.
        /// </summary>
        public static string MASKED_ACCOUNT_IDENTIFIER = "MASKED_ACCOUNT_IDENTIFIER";

        /// <summary>
        /// Token used if the tag PAN_REMOVAL_FLAG is active. The token is not sent back if the tag PAN_REMOVAL_FLAG is not present.
        /// </summary>
        public static string CARD_TOKEN = "CARD_TOKEN";

        /// <summary>
        /// MMYY
        /// </summary>
        public static string EXPIRATION_DATE = "EXPIRATION_DATE";

        /// <summary>
        /// This field describes the content of cheque register which is in the EMV chip : empty = unknown, 1 = In 2 = Out
        /// </summary>
        public static string TICKET_TYPE = "TICKET_TYPE";

        /// <summary>
        /// Mandatory Merchant label (to display in the ticket).
        /// </summary>
        public static string MERCHANT_LABEL = "MERCHANT_LABEL";

        /// <summary>
        /// Initiator of the request to the fidelity solution. The possible values of request type "CallWS" are 'Carte', 'Client' or 'Connexion' depending on the function used
        /// </summary>
        public static string CallWS = "CallWS";

        /// <summary>
        /// Content of data sent
        /// </summary>
        public static string DATA = "DATA";

        /// <summary>
        /// Provides the following information:
        ///• Terminal configuration (configuration date, agreement numbers, acquirer platform telephone numbers, etc.),
        ///• Terminal parameter upgrades
        /// </summary>
        public static string DATA_Z = "DATA_Z";

        /// <summary>
        /// Provides the following information, if data exchange is requested:
        ///• Terminal configuration (configuration date, agreement numbers, acquirer platform telephone numbers, etc.),
        ///• Terminal parameter upgrades
        /// </summary>
        public static string DATA_ZLA = "DATA_ZLA";

        /// <summary>
        /// Remote parameterization report
        /// </summary>
        public static string Report = "Report";

        /// <summary>
        /// Describes the « Initial Reservation » transaction (used during Reconciliation transaction if needed)
        /// </summary>
        public static string INITIAL_RESERVATION = "INITIAL_RESERVATION";

        /// <summary>
        /// Describes the « Closing Payment» transaction
        /// </summary>
        public static string CLOSING_PAYMENT = "CLOSING_PAYMENT";

        /// <summary>
        /// Describes a payment completion (Only in case of split payment supported by HPOS. More details in phase 2 appendix)
        /// </summary>
        public static string COMPLEMENTARY_PAYMENT = "COMPLEMENTARY_PAYMENT";
        /// <summary>
        /// The field name is the same as the constant's name, like most of the tags in this class.
        /// </summary>
        public static string SUB_MESSAGE_TYPE = "SUB_MESSAGE_TYPE";
        /// <summary>
        /// Describes an authorization refusal of the acquirer
        /// </summary>
        public static string Refused = "Refused";

        /// <summary>
        /// Describes the success of an authorization (EMV transaction successfully done)
        /// </summary>
        public static string Success = "Success";

        /// <summary>
        /// Describes a technical error
        /// </summary>
        public static string Error = "Error";

        /// <summary>
        /// Catering sector VAD (TPE simplified print supported)
        /// </summary>
        public static string VAD = "VAD";

        /// <summary>
        /// Describes the report giving the hardware components status
        /// </summary>
        public static string HardwareReport = "HardwareReport";

        /// <summary>
        /// Describes details of transactions performed since the last reconciliation.
        /// </summary>
        public static string ReconciliationReport = "ReconciliationReport";

        /// <summary>
        /// Describes the report formated "Remote parameterization report"
        /// </summary>
        public static string RemoteParameterizationReport = "RemoteParameterizationReport";

        /// <summary>
        /// Describes the report of reference variables. It does not print any information about the means of payment (GLOBAL, INTERNAL_ZONE, CARTE_ZONE)
        /// </summary>
        public static string ReferenceParameterReport = "ReferenceParameterReport";

        /// <summary>
        /// Describes the report of functional variables. It does not print links to the means of payment
        /// </summary>
        public static string FunctionnalParameterReport = "FunctionnalParameterReport";

        /// <summary>
        /// Describes the report of executed parameterization
        /// </summary>
        public static string SummaryReport = "SummaryReport";

        /// <summary>
        /// Describes the report giving summary of transactions performed since the last POS terminal closure. It display each means of payment totals
        /// </summary>
        public static string TerminalSummaryReport = "TerminalSummaryReport";

        /// <summary>
        /// Describes the report giving closing totals per day. It display each means of payment totals
        /// </summary>
        public static string SessionSummaryReport = "SessionSummaryReport";

        /// <summary>
        /// Describes the report of parameterization modifications. This report is available since TPE software version 3.4 (only through Delivery Note ticket)
        /// </summary>
        public static string ConfigReport = "ConfigReport";

        /// <summary>
        /// EFT POS status
        /// </summary>
        public static string Status = "Status";

        /// <summary>
        /// Post card insertion allows to run a transaction
        /// </summary>
        public static string IsCardInserted = "IsCardInserted";

        /// <summary>
        /// Allows to inform the host if the card is removed or not
        /// </summary>
        public static string IsCardRemoved = "IsCardRemoved";

        /// <summary>
        /// Needs to reboot EFT POS software
        /// </summary>
        public static string RestartTerminal = "RestartTerminal";

        /// <summary>
        /// Retrieve principal status, indicating if the cash register admmits conecs payment (conecs fidelity solution) or not
        /// </summary>
        public static string TerminalInfo = "TerminalInfo";

        /// <summary>
        /// EFT POS authorized payment capacities
        /// </summary>
        public static string POS_CAPABILITIES = "POS_CAPABILITIES";

        /// <summary>
        /// POS_CAPABILITIES tag Copie
        /// </summary>
        public static string POSCapabilities = "POSCapabilities";

        /// <summary>
        /// Allows the POS to send back the result of transaction before removing the card from EFT POS reader
        /// </summary>
        public static string IS_CARD_REMOVAL_BEFORE_RESPONSE = "IS_CARD_REMOVAL_BEFORE_RESPONSE";

        /// <summary>
        /// The string matches the constant's name.
        /// </summary>
        public static string ENTRY_MODE_DEACTIVATED = "ENTRY_MODE_DEACTIVATED";

        /// <summary>
        /// Transparency with the Host, the field MERCHANT_PRIVATE_DATA is added in all EFT request and response between the POS and the Host. MERCHANT_PRIVATE_DATA is a free data that could be exchange between POS and the Host, when the feature is activated with Yavin in Nepting configuration page. Example of data exchanged: <DLG1TGC><DLG1IDE>123456789</DLG1IDE><DLG1TYP>P</DLG1TYP><DLG1REP>1</DLG1REP><DLG1DAT>20200109181251</DLG1DAT></DLG1TGC>
        /// </summary>
        public static string MERCHANT_PRIVATE_DATA = "MERCHANT_PRIVATE_DATA";

        /// <summary>
        /// Contains the current language of the EFT POS
        /// </summary>
        public static string USER_LANGUAGE = "USER_LANGUAGE";

        /// <summary>
        /// Trigger the update of the box
        /// </summary>
        public static string UPDATE_ACTIVATED = "UPDATE_ACTIVATED";

        /// <summary>
        /// Indicate the role of the socket (Nepting Proxy server or Nepting Proxy client) in a proxy binding on a Nepting solution EFT POS.
        /// </summary>
        public static string PROXY_V = "PROXY_V";

        /// <summary>
        /// Indicate if response message must be acknowledged or not.
        /// </summary>
        public static string NO_ACK = "NO_ACK";

        /// <summary>
        /// Describes an indeterminate transaction status
        /// </summary>
        public static string GS_Unknown = "0";

        /// <summary>
        /// Describes a successful transaction
        /// </summary>
        public static string GS_Success = "1";

        /// <summary>
        /// Describes a failed transaction (incorrect password, refusal of the banking host, declined card, etc.)
        /// </summary>
        public static string GS_Refused = "2";

        /// <summary>
        /// Describes an aborted transaction (invalid card, input timeout exceeded, 3 incorrect passwords entered, etc.)
        /// </summary>
        public static string GS_Aborted = "3";

        /// <summary>
        /// Describes an abnormal running error
        /// </summary>
        public static string GS_Error = "4";

        /// <summary>
        /// Types of message interaction
        /// </summary>
        public enum TypeInteraction
        {
            /// <summary>
            /// A login interaction
            /// </summary>
            LOGIN = 1,

            /// <summary>
            /// An transaction interaction
            /// </summary>
            TRANSACTION,

            /// <summary>
            /// An abandon interaction
            /// </summary>
            ABANDON,

            /// <summary>
            /// A POS display interaction
            /// </summary>
            INTERACTION_POSDISPLAY,

            /// <summary>
            /// A POS question interaction
            /// </summary>
            INTERACTION_POSQUESTION,

            /// <summary>
            /// A POS entry interaction
            /// </summary>
            INTERACTION_POSENTRY,

            /// <summary>
            /// A POS menu interaction
            /// </summary>
            INTERACTION_POSMENU,

            /// <summary>
            /// A POS print interaction
            /// </summary>
            INTERACTION_POSPRINT,

            /// <summary>
            /// Unknow interaction
            /// </summary>
            UNKNOW
        }
    }

    #endregion

    #region Library

    /// <summary>
    /// Provides methods to connect to a POS Terminal by Nepting
    /// Make sure that P2P is actived on terminal (BP -> 4 -> 5)
    /// </summary>
    public static class Library
    {
        #region External dll calls

        /// <summary>
        /// Provides a method to authorise a cash transaction (NC and C attachment through a banking host)
        /// </summary>
        /// <param name="eftAddress">Should be "127.0.0.1:10000" to connect to a local terminal</param>
        /// <param name="Type"></param>
        /// <param name="Amount">Amount to be paid (without currency fraction digits)</param>
        /// <param name="currencyCode">3 digits currency value</param>
        /// <param name="posNumber">XXXXX MAX</param>
        /// <param name="merchantTransactionId">Free text</param>
        /// <param name="eftNumber">XXXXX MAX</param>
        /// <returns></returns>
        [DllImport("NepPosDLL32.dll", EntryPoint = "doTransaction", SetLastError = true)]
        public static extern int doTransaction(string eftAddress,
            string Type,
            string Amount,
            string currencyCode,
            string posNumber,
            string merchantTransactionId,
            string eftNumber);


        /// <summary>
        /// Provides a method to authorise a cash transaction with full options (NC and C attachment through a banking host)
        /// </summary>
        /// <param name="eftAddress">Should be "127.0.0.1:10000" to connect to a local terminal</param>
        /// <param name="Type"></param>
        /// <param name="Amount">Amount to be paid (without currency fraction digits)</param>
        /// <param name="currencyCode">3 digits currency value</param>
        /// <param name="posNumber">XXXXX MAX</param>
        /// <param name="merchantTransactionId">Free text</param>
        /// <param name="eftNumber">XXXXX MAX</param>
        /// <param name="merchantPrivateData">Free data that could be exchanged between POS and the Host</param>
        /// <param name="meanOfPayment"></param>
        /// <param name="serviceLabel"></param>
        /// <param name="posCapabilities"></param>
        /// <param name="subMessageType"></param>
        /// <param name="ruf1"></param>
        /// <param name="ruf2"></param>
        /// <param name="ruf3"></param>
        /// <returns></returns>
        [DllImport("NepPosDLL32.dll", EntryPoint = "doTransactionExt", SetLastError = true)]
        public static extern int doTransactionExt(string eftAddress,
            string Type,
            string Amount,
            string currencyCode,
            string posNumber,
            string merchantTransactionId,
            string eftNumber,
            string merchantPrivateData,
            string meanOfPayment,
            string serviceLabel,
            string posCapabilities,
            string subMessageType,
            string ruf1,
            string ruf2,
            string ruf3);


        /// <summary>
        /// Provides a method to test connection with the terminal
        /// </summary>
        /// <param name="eftAddress">Should be "127.0.0.1:10000" to connect to a local terminal</param>
        /// <returns></returns>
        [DllImport("NepPosDLL32.dll", EntryPoint = "doPing", SetLastError = true)]
        public static extern int doPing(string eftAddress);


        /// <summary>
        /// Provides a method for a conection on terminal by Nepting Software
        /// </summary>
        /// <param name="eftAddress">Should be "127.0.0.1:10000" to connect to a local terminal</param>
        /// <param name="user"></param>
        /// <param name="password"></param>
        /// <param name="url"></param>
        /// <param name="merchantCode"></param>
        /// <param name="posNumber"></param>
        /// <returns></returns>
        [DllImport("NepPosDLL32.dll", EntryPoint = "doLogin", SetLastError = true)]
        public static extern int doLogin(string eftAddress,
            string user,
            string password,
            string url,
            string merchantCode,
            string posNumber);


        /// <summary>
        /// Provides a method to initialize connection through a EFTAddress
        /// </summary>
        /// <param name="eftAdress">Should be "127.0.0.1:10000" to connect to a local terminal</param>
        /// <returns></returns>
        [DllImport("NepPosDLL32.dll", EntryPoint = "InitNepLib", SetLastError = true)]
        public static extern int InitNepLib(string eftAdress);


        /// <summary>
        /// Close an opened connection
        /// </summary>
        /// <returns></returns>
        [DllImport("NepPosDLL32.dll", EntryPoint = "CloseNepLib", SetLastError = true)]
        public static extern int CloseNepLib();

        /// <summary>
        /// Provides a method to get the port number
        /// </summary>
        /// <returns></returns>
        [DllImport("NepPosDLL32.dll", EntryPoint = "GetEftComNumber", SetLastError = true)]
        public static extern int GetEftComNumber();

        /// <summary>
        /// Provides a method to create a message
        /// </summary>
        /// <returns></returns>
        [DllImport("NepPosDLL32.dll", EntryPoint = "CreateNepMessage", SetLastError = true)]
        public static extern IntPtr CreateNepMessage();

        /// <summary>
        /// Provides a method to set message field
        /// </summary>
        /// <param name="message"></param>
        /// <param name="fieldName"></param>
        /// <param name="fieldValue"></param>
        /// <returns></returns>
        [DllImport("NepPosDLL32.dll", EntryPoint = "SetNepField", SetLastError = true)]
        public static extern int SetNepField(IntPtr message, string fieldName, string fieldValue);


        /// <summary>
        /// Provides a method to get message field
        /// </summary>
        /// <param name="message"></param>
        /// <param name="fieldName"></param>
        /// <returns></returns>
        [DllImport("NepPosDLL32.dll", EntryPoint = "GetNepField", SetLastError = true)]
        public static extern IntPtr GetNepField(IntPtr message, string fieldName);


        /// <summary>
        /// Provides a method to get a repeatable message field
        /// </summary>
        /// <param name="message"></param>
        /// <param name="fieldName"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        [DllImport("NepPosDLL32.dll", EntryPoint = "GetRepeatableNepField", SetLastError = true)]
        public static extern IntPtr GetRepeatableNepField(IntPtr message, string fieldName, int index);


        /// <summary>
        /// Provides a method to get a message field name with its index
        /// </summary>
        /// <param name="message"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        [DllImport("NepPosDLL32.dll", EntryPoint = "GetNepFieldNameAt", SetLastError = true)]
        public static extern IntPtr GetNepFieldNameAt(IntPtr message, int index);

        /// <summary>
        /// Provides a method to free a message
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        [DllImport("NepPosDLL32.dll", EntryPoint = "FreeNepMessage", SetLastError = true)]
        public static extern int FreeNepMessage(IntPtr message);

        /// <summary>
        /// Provides a method to send a message
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        [DllImport("NepPosDLL32.dll", EntryPoint = "SendNepMessage", SetLastError = true)]
        public static extern int SendNepMessage(IntPtr message);

        /// <summary>
        /// Provides a method to receive a message
        /// </summary>
        /// <param name="message"></param>
        /// <param name="timeoutMS"></param>
        /// <returns></returns>
        [DllImport("NepPosDLL32.dll", EntryPoint = "ReceiveNepMessage", SetLastError = true)]
        public static extern int ReceiveNepMessage(IntPtr message, uint timeoutMS);


        /// <summary>
        /// Provides a method to set log patch
        /// </summary>
        /// <param name="logPath"></param>
        /// <returns></returns>
        [DllImport("NepPosDLL32.dll", EntryPoint = "setLogPath", SetLastError = true)]
        public static extern int setLogPath(string logPath);


        /// <summary>
        /// Provides a method to set log level
        /// </summary>
        /// <param name="logLevel"></param>
        /// <returns></returns>
        [DllImport("NepPosDLL32.dll", EntryPoint = "setLogLevel", SetLastError = true)]
        public static extern int setLogLevel(int logLevel);

        /// <summary>
        /// Provides a method to set log file size
        /// </summary>
        /// <param name="fileSize"></param>
        /// <returns></returns>
        [DllImport("NepPosDLL32.dll", EntryPoint = "setLogFileSize", SetLastError = true)]
        public static extern int setLogFileSize(uint fileSize);


        /// <summary>
        /// Provides a method to set log file count
        /// </summary>
        /// <param name="fileCount"></param>
        /// <returns></returns>
        [DllImport("NepPosDLL32.dll", EntryPoint = "setLogFileCount", SetLastError = true)]
        public static extern int setLogFileCount(uint fileCount);
        #endregion

        #region Wrapper method

        /// <summary>
        ///  Provides a method to get NEP field content. Returns a string.
        /// </summary>
        /// <param name="message"></param>
        /// <param name="fieldName"></param>
        /// <returns></returns>
        public static string GetNepField2(IntPtr message, string fieldName)
        {
            // The library returns a pointer to a native ANSI string. A null pointer gives a null
            // string rather than an exception.
            IntPtr ptr = GetNepField(message, fieldName);
            // The text is copied into a managed string here. The pointer itself is never freed by
            // this wrapper.
            return Marshal.PtrToStringAnsi(ptr);
        }

        /// <summary>
        /// Provides a method to get reapeatable NEP field content. Returns a string.
        /// </summary>
        /// <param name="message"></param>
        /// <param name="fieldName"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public static string GetRepeatableNepField2(IntPtr message, string fieldName, int index)
        {
            // Same conversion as GetNepField2, for one occurrence of a repeatable field; index
            // picks which occurrence.
            IntPtr ptr = GetRepeatableNepField(message, fieldName, index);
            return Marshal.PtrToStringAnsi(ptr);
        }


        /// <summary>
        /// Provides a method to get field name at index. Returns a string.
        /// </summary>
        /// <param name="message"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public static string GetNepFieldNameAt2(IntPtr message, int index)
        {
            // A null pointer, for example from an index past the last field, comes back as null. A
            // caller can loop over indexes until this returns null.
            IntPtr ptr = GetNepFieldNameAt(message, index);
            return Marshal.PtrToStringAnsi(ptr);
        }


        /// <summary>
        /// Provides a method to initialise connect with terminal (based on the EFT address)
        /// </summary>
        /// <param name="eftAddress"></param>
        /// <returns></returns>
        public static bool Init(string eftAddress)
        {

            // A zero or negative return from the library counts as failure. Only a positive value
            // counts as success.
            if (InitNepLib(eftAddress) <= 0)
            {
                Console.WriteLine("InitNepLib KO");
                return false;
            }
            else
            {
                Console.WriteLine("InitNepLib OK");
                return true;
            }

        }


        /// <summary>
        /// Method to close the connection to the terminal
        /// </summary>
        public static void Close()
        {
            // Failure is only written to the console. Nothing is reported to the caller, so Close
            // gives no sign of whether the connection really closed.
            if (CloseNepLib() <= 0)
            {
                Console.WriteLine("CloseNepLib KO");
                
            }
            else
            {
                Console.WriteLine("CloseNepLib OK");   
            }
        }

        #endregion
    }

    #endregion

}
