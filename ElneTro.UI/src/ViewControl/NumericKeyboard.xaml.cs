/*
 * Virtual numeric keyboard that edits a TextBox and applies input limits chosen by that box's
 * Name. A click runs through guards in order, and any guard can return early and drop the key.
 * Keys that pass are applied: backspace trims, "ABC" swaps in an alphanumeric keyboard in the same
 * host, and any other tag is appended. For the cashback field, the cart's used loyalty amount is
 * recomputed through the main window after every accepted key.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using System.Windows;

namespace ElneTro.UI.ViewControl
{
    /// <summary>
    /// Clavier virtuel Numerique
    /// </summary>
    public partial class NumericKeyboard : UserControl
    {
        readonly View.Front.WindowMain _mainWindow;
        readonly ContentControl _contentControl;
        readonly TextBox _textBox;
        readonly bool _withSwitch;

        public NumericKeyboard(View.Front.WindowMain mainWindow, ContentControl contentControl, TextBox textBox, bool withSwitch = false)
        {
            InitializeComponent();

            _mainWindow = mainWindow;
            _contentControl = contentControl;
            _textBox = textBox;
            _withSwitch = withSwitch;

            DataContext = mainWindow.DataContext;

            if (withSwitch)
            {
                keySwitch.Visibility = Visibility.Visible;
            }
        }

        private void KeyClick(object sender, RoutedEventArgs e)
        {
            var button = sender as Button;
            var content = button.Tag as string;
            
            if(_textBox.Name == "customerMobile")
            {
                if(content != "backspace")
                {
                    // Without a '+', at most 10 characters are allowed. For example, with 10
                    // digits typed, further keys, including "ABC", are ignored, but backspace
                    // still works.
                    if (!_textBox.Text.Contains('+') && _textBox.Text.Length >= 10)
                    {
                        return;
                    }
                }
            }

            // Birthday parts are plain numbers, so the '+' key is refused here.
            if (_textBox.Name == "customerBirthdayDay" || _textBox.Name == "customerBirthdayMonth" || _textBox.Name == "customerBirthdayYear")
            {
                if(content == "+")
                {
                    return;
                }
            }

            if (_textBox.Name == "customerBirthdayDay" || _textBox.Name == "customerBirthdayMonth")
            {
                if(content != "backspace")
                {
                    // Day and month are capped at 2 characters.
                    if(_textBox.Text.Length >= 2)
                    {
                        return;
                    }
                }
            }

            if (_textBox.Name == "customerBirthdayYear")
            {
                if(content != "backspace")
                {
                    // The year is capped at 4 characters.
                    if(_textBox.Text.Length >= 4)
                    {
                        return;
                    }
                }
            }

            if (_textBox.Name == "cashbackAmountUsed")
            {
                if(content != "backspace")
                {
                    // The value is tested as it would be after the key is added. For example, with
                    // text "1" and key "5", 15 is compared. The key is dropped if 15 exceeds
                    // either the cart amount or the customer's fidelity amount.
                    if (Convert.ToInt32(_textBox.Text + content) > _mainWindow.cart.Amount ||
                        Convert.ToInt32(_textBox.Text + content) > _mainWindow.cart.Customer.Fidelity.Amount)
                    {
                        return;
                    }
                }
            }

            // Only one '+' is allowed in any field.
            if(content == "+" && _textBox.Text.Contains('+'))
            {
                return;
            }

            if (content == "backspace")
            {
                if (_textBox.Text != null && _textBox.Text.Length > 0)
                {
                    _textBox.Text = _textBox.Text.Substring(0, _textBox.Text.Length - 1);
                }
            }
            // Passage en clavier Alphnumérique
            else if (content == "ABC")
            {
                _contentControl.Content = new AlphaKeyboard(_mainWindow, _contentControl, _textBox, _withSwitch);
            }
            else if (content != "backspace")
            {
                _textBox.Text += content;
            }

            if(_textBox.Name == "cashbackAmountUsed")
            {
                // This also runs after backspace or "ABC", so the used loyalty amount follows the
                // field's current text.
                _mainWindow.cart.LoyaltyUsed = _mainWindow.CalculateCashbackAmount();
            }
        }

        public void ShowNumbersOnly()
        {
            // Hidden keeps the keys' layout space, so the other keys do not shift.
            dot.Visibility = Visibility.Hidden;
            plus.Visibility = Visibility.Hidden;
        }
    }
}
