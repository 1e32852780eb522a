using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using ElneTro.Common;
using ElneTro.UI.View.Front;

namespace ElneTro.UI.Controller.Modules;

/// <summary>
/// The table-number pad (ModalBasicTrestle) of the checkout: its digits, backspace, confirmation
/// and closing are the window's own handlers, which this module drives.
/// </summary>
public class TrestleModule : ITrestleModule
{
    private readonly WindowMain _windowMain;
    private readonly Param _params;

    public ICommand CloseModalCommand { get; }
    public ICommand SetInputNumberCommand { get; }
    public ICommand SetInputBackCommand { get; }
    public ICommand ConfirmCommand { get; }

    public TrestleModule(WindowMain windowMain, Param parameters, LocalConfig localConfig)
    {
        _windowMain = windowMain;
        _params = parameters;
        CloseModalCommand = new RelayCommand(Close);
        SetInputNumberCommand = new RelayCommand<string>(digit => _windowMain.Trestle_Number(new Button { Tag = digit }, null));
        SetInputBackCommand = new RelayCommand(() => _windowMain.Trestle_Back(null, null));
        ConfirmCommand = new RelayCommand(() => _windowMain.Trestle_Confirm(null, null));
    }

    /// <summary>
    /// The number is asked when TRESTLE_MANAGEMENT is "1" or "2", for every order with
    /// TRESTLE_ONLYONSPOT "0", or only for orders eaten in with "1".
    /// </summary>
    public bool IsAvailable => _params.TRESTLE_MANAGEMENT != "0"
        && (_params.TRESTLE_ONLYONSPOT == "1" && _windowMain.cart.ConsumptionChoice == "onspot" || _params.TRESTLE_ONLYONSPOT == "0");

    /// <summary>
    /// Starts an order with an empty number.
    /// </summary>
    public void Initialize()
    {
        Reset();
    }

    public void Show()
    {
        _windowMain.ModalBasicTrestle.Visibility = Visibility.Visible;
        _windowMain.ModalPayment.Visibility = Visibility.Collapsed;
    }

    public void Close()
    {
        _windowMain.Trestle_Close(null, null);
    }

    public void Reset()
    {
        _windowMain.TrestleWrite.Text = string.Empty;
    }
}
