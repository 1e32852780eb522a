/*
 * Card terminal contract in which SendAmount takes a cart and the implementation reports progress
 * through its properties. CommunicationStatus tracks ENQ, data and EOT exchanges, and
 * TransactionStatus gives the outcome.
 */
using ElneTro.UI.ViewModel;

namespace ElneTro.UI.Component.Terminal
{
    /// <summary>
    /// An unset field defaults to 0, which is EnqSent rather than Init, so Init has to be assigned
    /// explicitly.
    /// </summary>
    public enum CommunicationStatus : int
    {
        Init = -1,
        EnqSent = 0,
        DataSent = 1,
        EotSent = 2,
        EnqReceived = 3,
        DataReceived = 4,
        EotReceived = 5,
    }

    public interface ITerminal
    {
        CommunicationStatus CommunicationStatus { get; set; }
        TransactionStatus TransactionStatus { get; set; }
        string TransactionId { get; set; }
        string TransactionTicket { get; set; }
        string CardNumber { get; set; }

        void SendAmount(Cart cart);
        void Stop();
        void Init();
    }

    public enum TransactionStatus : int
    {
        InProgress = 0,
        Aborted = 1,
        Completed = 2,
    }
}
