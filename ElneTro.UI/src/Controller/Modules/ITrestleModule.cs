/*
 * Contract for the table-number pad: initialize, show, close and reset it, with commands for
 * digits, backspace and confirmation.
 */
using System.Windows.Input;

namespace ElneTro.UI.Controller.Modules
{
    public interface ITrestleModule
    {
        void Initialize();
        /// <summary>
        /// Read-only to callers; each implementation decides when the pad counts as available.
        /// </summary>
        bool IsAvailable { get; }
        void Show();
        void Close();
        void Reset();
        ICommand CloseModalCommand { get; }
        ICommand SetInputNumberCommand { get; }
        ICommand SetInputBackCommand { get; }
        ICommand ConfirmCommand { get; }
    }
}
