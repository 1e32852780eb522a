/*
 * Drives the staff exit keypad: typed digits build a code of up to four characters, each change is
 * mirrored into the window's password box, and Confirm compares it with Code. A correct code
 * either shuts the main window down after stopping its workers and timers or, when the maintenance
 * modal is showing, only hides the modals.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using ElneTro.Common;
using ElneTro.UI.Service;
using ElneTro.UI.View.Front;

namespace ElneTro.UI.Controller.Modules;

public class ExitPadModule : IExitPadModule, INotifyPropertyChanged
{
    private readonly WindowMain _windowMain;
    public event PropertyChangedEventHandler? PropertyChanged;
    public string ExitCode { get; set; }
    public ICommand SetInputNumberCommand { get; }
    public ICommand SetInputBackCommand { get; }
    public ICommand CloseCommand { get; }
    public ICommand ShowCommand { get; }
    public ICommand ConfirmCommand { get; }

    /// <summary>
    /// The staff's four-digit code: config.ini [general] exitCode, or today's day and month
    /// (ddMM) when it is unset.
    /// </summary>
    public static string Code
    {
        get
        {
            string code = LocalConfig.Instance.Data["general"]?["exitCode"];
            // Computed on every read, so the fallback follows the clock: on 7 March it is "0703",
            // changing at midnight.
            return string.IsNullOrEmpty(code) ? DateTime.Now.ToString("ddMM") : code;
        }
    }

    public ExitPadModule(WindowMain windowMain)
    {
        _windowMain = windowMain;
        ExitCode = string.Empty;
        SetInputNumberCommand = new RelayCommand<string>(SetInputNumber);
        SetInputBackCommand = new RelayCommand(SetInputBack);
        CloseCommand = new RelayCommand(Close);
        ShowCommand = new RelayCommand(Show);
        ConfirmCommand = new RelayCommand(Confirm);
    }

    /// <summary>
    /// Copies ExitCode into the password box before notifying, so every change must go through here
    /// or the box goes stale.
    /// </summary>
    protected void OnPropertyChanged(string propertyName)
    {
        _windowMain.ExitCode.Password = ExitCode;
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    public void SetInputNumber(string input)
    {
        var nextCode = ExitCode + input;
        // Caps the entry at four characters: "123" plus "4" is kept, while "1234" plus "5" is
        // dropped.
        if (nextCode.Length < 5)
        {
            ExitCode = nextCode;
            OnPropertyChanged(nameof(ExitCode));
        }
    }

    public void SetInputBack()
    {
        // Needed because slicing an empty string with ..^1 throws.
        if (ExitCode.Length > 0)
        {
            ExitCode = ExitCode[..^1];
            OnPropertyChanged(nameof(ExitCode));
        }
    }

    public void Close()
    {
        ExitCode = String.Empty;
        OnPropertyChanged(nameof(ExitCode));
        _windowMain.ModalExit.Visibility = Visibility.Hidden;
        _windowMain.GoToHome(true);
    }

    public void Show()
    {
        // Clearing first keeps a half-typed code from an earlier visit off the reopened pad.
        ExitCode = String.Empty;
        OnPropertyChanged(nameof(ExitCode));
        _windowMain.ModalExit.Visibility = Visibility.Visible;
        _windowMain.ModalConsumptionChoice.Visibility = Visibility.Collapsed;
    }

    public void Confirm()
    {
        // A wrong or partial code does nothing and leaves the digits for correction.
        if (ExitCode == Code)
        {
            if (_windowMain.modalMaintenance.Visibility != Visibility.Visible)
            {
                // This worker is used without a null check, unlike the init and payment workers,
                // so it must exist for a correct code to close the window.
                _windowMain.backgroundWorkerRepository.CancelAsync();
                _windowMain.backgroundWorkerRepository.Dispose();
                Repository.Instance.Dispose();

                if (_windowMain.backgroundWorkerInit != null)
                {
                    _windowMain.backgroundWorkerInit.CancelAsync();
                    _windowMain.backgroundWorkerInit.Dispose();
                }

                if (_windowMain.backgroundWorkerPayment != null)
                {
                    _windowMain.backgroundWorkerPayment.CancelAsync();
                    _windowMain.backgroundWorkerPayment.Dispose();
                }

                if (_windowMain._timerAds != null)
                {
                    _windowMain._timerAds.Stop();
                    // Nulling the field after Stop makes the null check skip it on any later pass.
                    _windowMain._timerAds = null;
                }

                if (_windowMain._timerReset != null)
                {
                    _windowMain._timerReset.Stop();
                    _windowMain._timerReset = null;
                }

                _windowMain.Close();
            }
            else
            {
                _windowMain.ModalExit.Visibility = Visibility.Hidden;
                _windowMain.modalMaintenance.Visibility = Visibility.Hidden;
            }
        }
    }
}
