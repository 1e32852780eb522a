/*
 * Full-screen ad window: any click on an ad dismisses every overlay of the main window, stops ad
 * video playback, and restarts the ad rotation timer from the first ad before the window closes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using ElneTro.Common;

namespace ElneTro.UI.View.Front;

public partial class Ads
{
    private readonly WindowMain _mainWindow;

    public Ads(WindowMain mainWindow)
    {
        InitializeComponent();

        _mainWindow = mainWindow;
        // Sends the main window back to its home page before the ad covers it, so closing the ad
        // returns to the start.
        _mainWindow.GoToHome();

        DataContext = _mainWindow.DataContext;
    }

    private void Ad_Click(object sender, RoutedEventArgs e)
    {
        _mainWindow.Topmost = true;
        _mainWindow.modalAds.Visibility = Visibility.Hidden;
        _mainWindow.modalScreenSaver.Visibility = Visibility.Hidden;
        _mainWindow.modalAdVideo.Visibility = Visibility.Hidden;
        _mainWindow.modalMaintenance.Visibility = Visibility.Hidden;
        _mainWindow.contentScreenSaver.Source = null;

        if (_mainWindow.adVideo.Source != null)
        {
            _mainWindow.adVideo.Stop();
        }

        _mainWindow._timerAdsIndex = 0;
        // ADS_TIME is read as minutes: a value of 5 sets a five-minute wait before the next ad
        // cycle.
        _mainWindow._timerAds.Interval = TimeSpan.FromMinutes(Convert.ToInt32(Param.Instance.ADS_TIME));
        _mainWindow._timerAds.Start();

        Close();
    }
}
