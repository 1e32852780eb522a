/*
 * Contract for the staff exit keypad: commands for digits, backspace, show, close and confirm,
 * with the typed code exposed as ExitCode.
 */
using System.Windows.Input;

namespace ElneTro.UI.Controller.Modules
{
    public interface IExitPadModule
    {
        string ExitCode { get; set; }

        ICommand SetInputNumberCommand { get; }
        ICommand SetInputBackCommand { get; }
        ICommand CloseCommand { get; }
        ICommand ShowCommand { get; }
        ICommand ConfirmCommand { get; }
    }
}
