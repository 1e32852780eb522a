/*
 * Shows a startup window with a label and a progress bar that callers update through the
 * SetProgress overloads. The window stays on top only while the application is active, following
 * the application's Activated and Deactivated events, and removes those handlers when it closes.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace ElneTro.UI.View.Home;

public partial class Splashscreen : Window
{
	public Splashscreen()
	{
		InitializeComponent();
		// Application-level events make the splash follow the focus of the whole app rather than
		// of this window alone.
		Application.Current.Activated += OnAppActivated;
		Application.Current.Deactivated += OnAppDeactivated;
	}

	private void OnAppActivated(object sender, EventArgs e)
	{
		base.OnActivated(e);
		base.Topmost = true;
	}

	private void OnAppDeactivated(object sender, EventArgs e)
	{
		base.OnDeactivated(e);
		base.Topmost = false;
	}

	protected override void OnClosed(EventArgs e)
	{
		// Application.Current outlives this window, so leaving the handlers attached would keep
		// the closed window referenced.
		Application.Current.Activated -= OnAppActivated;
		Application.Current.Deactivated -= OnAppDeactivated;
		base.OnClosed(e);
	}

	public void SetProgress(double value)
	{
		// Any call switches the bar to determinate mode. Overloads without a maximum keep the
		// current Maximum.
		progress.IsIndeterminate = false;
		progress.Value = value;
	}

	public void SetProgress(double value, double maximum)
	{
		progress.IsIndeterminate = false;
		progress.Value = value;
		progress.Maximum = maximum;
	}

	public void SetProgress(string message, double value)
	{
		label.Text = message;
		progress.IsIndeterminate = false;
		progress.Value = value;
	}

	public void SetProgress(string message, double value, double maximum)
	{
		label.Text = message;
		progress.IsIndeterminate = false;
		progress.Value = value;
		progress.Maximum = maximum;
	}
}
