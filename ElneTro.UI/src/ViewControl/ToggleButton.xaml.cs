/*
 * An on/off switch. Its bool Toggled dependency property selects which of SwitchOn or SwitchOff is
 * visible, and clicks on the dot or the background flip it. The change callback redraws the switch
 * for clicks and for bound updates alike.
 */
using System.Security.Policy;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ElneTro.UI.ViewControl
{
	/// <summary>
	/// Interaction logic for ToggleButton.xaml
	/// </summary>
	public partial class ToggleButton : UserControl
	{
		/// <summary>
		/// Registered under the name "Toggled", which is the name bindings must use. Two-way by
		/// default, so a click writes back to the bound source.
		/// </summary>
		public static readonly DependencyProperty IsToggledProperty = DependencyProperty.Register("Toggled", typeof(bool), typeof(ToggleButton),
			new FrameworkPropertyMetadata(false, OnToggledPropertyChanged) { BindsTwoWayByDefault = true });

		public bool Toggled
		{
			get { return (bool)GetValue(IsToggledProperty); }
			set
			{
				SetValue(IsToggledProperty, value);
			}
		}

		static void OnToggledPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			(d as ToggleButton).SwitchDisplay();
		}

		public ToggleButton()
		{
			InitializeComponent();

			Toggled = false;
			// Setting false equals the default, so the change callback does not fire, and the
			// display is drawn here explicitly.
			SwitchDisplay();
		}

		private void SwitchDisplay()
		{
			if (Toggled)
			{
				SwitchOn.Visibility = Visibility.Visible;
				SwitchOff.Visibility = Visibility.Hidden;
				return;
			}
			SwitchOff.Visibility = Visibility.Visible;
			SwitchOn.Visibility = Visibility.Hidden;
		}

		private void SwitchDot_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			Toggled = !Toggled;
		}

		private void SwitchBack_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			Toggled = !Toggled;
		}
	}
}
