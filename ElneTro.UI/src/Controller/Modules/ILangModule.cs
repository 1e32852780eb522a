/*
 * Contract for the language switcher: set the culture, load dictionaries, show or hide the picker,
 * switch language through commands, and raise EventLang.
 */
using System;
using System.Windows.Input;

namespace ElneTro.UI.Controller.Modules
{
    public interface ILangModule
    {
        void Initialize(string culture);
        void SetLanguageDictionary();
        void OnLoaded();
        void Reset();
        void Show();
        void Close();
        void SwitchLang(string lang);

        ICommand ShowCommand { get; }
        ICommand CloseCommand { get; }
        ICommand SwitchCommand { get; }

        event EventHandler EventLang;
    }
}
