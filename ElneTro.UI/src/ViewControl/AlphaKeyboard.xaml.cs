/*
 * Virtual alphanumeric keyboard that edits the given TextBox as its buttons are clicked. Each
 * button's Tag string picks the action: "backspace" removes the last character, "123" swaps this
 * keyboard for a numeric one in the same host, and any other tag is appended as typed text.
 */
using System.Windows.Controls;
using System.Windows;

namespace ElneTro.UI.ViewControl
{
    /// <summary>
    /// Clavier virtuel Alphanumerique
    /// </summary>
    public partial class AlphaKeyboard : UserControl
    {
        readonly View.Front.WindowMain _mainWindow;
        readonly ContentControl _contentControl;
        readonly TextBox _textBox;
        readonly bool _withSwitch;

        public AlphaKeyboard(View.Front.WindowMain mainWindow, ContentControl contentControl, TextBox textBox, bool withSwitch = false)
        {
            InitializeComponent();

            _mainWindow = mainWindow;
            _contentControl = contentControl;
            _textBox = textBox;
            _withSwitch = withSwitch;

            // Key bindings in the XAML resolve against the main window's data rather than this
            // control.
            DataContext = _mainWindow.DataContext;

            if (withSwitch)
            {
                keySwitch.Visibility = Visibility.Visible;
            }
        }
        
        private void KeyClick(object sender, RoutedEventArgs e)
        {
            var button = sender as Button;
            var content = button.Tag as string;

            if (content == "backspace")
            {
                if (_textBox.Text != null && _textBox.Text.Length > 0)
                {
                    // For example, "abc" becomes "ab"; null or empty text is left as it is.
                    _textBox.Text = _textBox.Text.Substring(0, _textBox.Text.Length - 1);
                }
            }
            else if (content == "123")
            {
                // The numeric keyboard gets the same text box and switch flag, so switching back
                // and forth keeps editing one field and keeps the switch key visible.
                _contentControl.Content = new NumericKeyboard(_mainWindow, _contentControl, _textBox, _withSwitch);
            }
            else if (content != "backspace")
            {
                _textBox.Text += content;
            }
        }
    }
}
