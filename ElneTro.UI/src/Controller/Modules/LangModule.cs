using System;
using System.Windows;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using ElneTro.Common;
using ElneTro.UI.View.Front;

namespace ElneTro.UI.Controller.Modules;

/// <summary>
/// The kiosk's language: the texts of the window come from the dictionary of the chosen language
/// (src/Resources/Lang), merged into the window's resources, which every page shares; the picker
/// is the window's popupLang.
/// </summary>
public class LangModule : ILangModule
{
    public const string DefaultLang = "fr-FR";

    private readonly WindowMain _windowMain;
    private ResourceDictionary _dictionary;

    private string Lang { get; set; } = DefaultLang;
    public ICommand ShowCommand { get; }
    public ICommand CloseCommand { get; }
    public ICommand SwitchCommand { get; }
    public event EventHandler EventLang;

    public LangModule(WindowMain windowMain, Param parameters, LocalConfig localConfig)
    {
        _windowMain = windowMain;
        ShowCommand = new RelayCommand(Show);
        CloseCommand = new RelayCommand(Close);
        SwitchCommand = new RelayCommand<string>(SwitchLang);
    }

    public void Initialize(string culture)
    {
        Lang = culture;
    }

    /// <summary>
    /// Replaces the texts of the previous language by those of the current one.
    /// </summary>
    public void SetLanguageDictionary()
    {
        var dictionary = new ResourceDictionary { Source = new Uri($"/ElneTro.UI;component/src/Resources/Lang/{Lang}.xaml", UriKind.Relative) };
        if (_dictionary != null)
        {
            _windowMain.Resources.MergedDictionaries.Remove(_dictionary);
        }
        _windowMain.Resources.MergedDictionaries.Add(dictionary);
        _dictionary = dictionary;
    }

    /// <summary>
    /// Puts the flags on the language buttons once the window is loaded.
    /// </summary>
    public void OnLoaded()
    {
        _windowMain.ImgHome_Loaded(_windowMain, null);
    }

    /// <summary>
    /// Back to the default language, as when an idle order is reset.
    /// </summary>
    public void Reset()
    {
        SwitchLang(DefaultLang);
    }

    public void Show()
    {
        _windowMain.popupLang.Visibility = Visibility.Visible;
    }

    public void Close()
    {
        _windowMain.popupLang.Visibility = Visibility.Hidden;
    }

    public void SwitchLang(string lang)
    {
        Initialize(lang);
        SetLanguageDictionary();
        Close();
        EventLang?.Invoke(this, EventArgs.Empty);
    }
}
