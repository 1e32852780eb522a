/*
 * A clock-face time picker. InitHours builds one shared Hours list of 24 entries, and
 * HoursDataContext shows only the entries of the current Meridiem. Clicking an hour makes it
 * SelectedHour, selects one of its minutes, shows the minutes panel and turns the clock hands.
 * Clicking a minute moves the minute selection. UpdateTimeClock keeps the readouts and the hours'
 * IsSelected flags in step. SetDisabledRules and Reset change the Enabled flags on the same
 * objects, and CurrentHour reads the selection back as a TimeOnly.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace ElneTro.UI.ViewControl
{
	/// <summary>
	/// Interaction logic for TimePicker.xaml
	/// </summary>
	public partial class TimePicker : UserControl
	{
		public HourObject SelectedHour { get; set; }
		public string Meridiem { get; set; } = "AM";
		public List<HourObject> Hours { get; set; } = new List<HourObject>();

		public TimePicker()
		{
			InitializeComponent();

			InitHours();
		}

		/// <summary>
		/// The radio button's Tag supplies the meridiem string, which must match the
		/// HourObject.Meridiem values used as the filter.
		/// </summary>
		private void AnteMeridiemButton_Checked(object sender, RoutedEventArgs e)
		{
			Meridiem = (sender as RadioButton).Tag.ToString();
			AnteMeridiemButton_Switch();
		}

		/// <summary>
		/// Any selected hour belongs to the other meridiem's list, so the selection, hands and
		/// minutes panel are cleared before the hour list is swapped. UpdateTimeClock then sees a
		/// null SelectedHour and shows "00:00".
		/// </summary>
		public void AnteMeridiemButton_Switch()
		{
			if (HoursDataContext != null)
			{
				ClockHourHand.Visibility = Visibility.Hidden;
				ClockMinuteHand.Visibility = Visibility.Hidden;
				MinutesDataContext.Visibility = Visibility.Hidden;

				SelectedHour = null;
				MinutesDataContext.DataContext = SelectedHour;

				UpdateTimeClock();

				HoursDataContext.DataContext = Hours.Where(x => x.Meridiem == Meridiem).ToList();
			}
		}

		private void Hour_Click(object sender, RoutedEventArgs e)
		{
			var data = (sender as Button).DataContext as HourObject;

			if (!data.Enabled)
				return;

			// The hour is looked up again by Value in the list that is shown. Values are unique
			// across Hours: AM has 1 to 12, and PM has 13 to 23 plus 0.
			SelectedHour = (((HoursDataContext.DataContext as List<HourObject>).Where(x => x.Value == data.Value)).FirstOrDefault());
			SelectedHour.Minutes.ForEach(x => x.IsSelected = false);
			SelectedHour.Minutes.ForEach(x => x.NotifyPropertyChanged("IsSelected"));
			SelectedHour.Minutes[0].IsSelected = true;
			SelectedHour.Minutes[0].NotifyPropertyChanged("IsSelected");

			// If the first minute is disabled, the selection moves to the first enabled minute. If
			// no minute is enabled, the method returns, leaving SelectedHour set but the panel and
			// hands unchanged.
			if (!SelectedHour.Minutes.Where(x => x.IsSelected).FirstOrDefault().Enabled)
			{
				if (SelectedHour.Minutes.Where(x => x.Enabled).FirstOrDefault() != null)
				{
					var deselectedMinute = SelectedHour.Minutes.Where(x => x.IsSelected).FirstOrDefault();
					deselectedMinute.IsSelected = false;
					deselectedMinute.NotifyPropertyChanged("IsSelected");
					SelectedHour.Minutes.Where(x => x.Enabled).FirstOrDefault().IsSelected = true;
					SelectedHour.Minutes.Where(x => x.Enabled).FirstOrDefault().NotifyPropertyChanged("IsSelected");
				}
				else
				{
					return;
				}
			}

			MinutesDataContext.DataContext = SelectedHour;

			UpdateTimeClock();

			MinutesDataContext.Visibility = Visibility.Visible;

			ClockHourHandTransform.Angle = SelectedHour.Angle;
			ClockHourHand.Visibility = Visibility.Visible;
			ClockMinuteHandTransform.Angle = SelectedHour.Minutes.Where(x => x.IsSelected).FirstOrDefault().Angle;
			ClockMinuteHand.Visibility = Visibility.Visible;
		}

		private void Minute_Click(object sender, RoutedEventArgs e)
		{
			MinuteObject data = (sender as Button).DataContext as MinuteObject;

			if (!data.Enabled)
				return;

			SelectedHour.Minutes.ForEach(x => x.IsSelected = false);
			SelectedHour.Minutes.ForEach(x => x.NotifyPropertyChanged("IsSelected"));
			var selectedMinute = (((SelectedHour.Minutes).Where(x => x.Value == data.Value)).FirstOrDefault());
			selectedMinute.IsSelected = true;
			selectedMinute.NotifyPropertyChanged("IsSelected");

			UpdateTimeClock();

			ClockMinuteHandTransform.Angle = selectedMinute.Angle;
			ClockMinuteHand.Visibility = Visibility.Visible;
		}

		private void UpdateTimeClock()
		{
			if (SelectedHour != null)
			{
				Hour.Content = SelectedHour;
				// A minute value of 0 is shown as the text "00". Any other value is shown as the
				// number itself.
				Minute.Content = (SelectedHour.Minutes.Where(x => x.IsSelected).FirstOrDefault().Value == 0 ? "00" : (object)SelectedHour.Minutes.Where(x => x.IsSelected).FirstOrDefault().Value);
				foreach (var item in Hours)
				{
					// This is a reference comparison, so only the object held in SelectedHour is
					// flagged.
					item.IsSelected = (item == SelectedHour);
					item.NotifyPropertyChanged("IsSelected");
				}
			}
			else
			{
				Hour.Content = "00";
				Minute.Content = "00";
			}
		}

		private void InitHours()
		{
			// Angles are indexed by hour position: hour 3 gets 0 and hour 12 gets 270, so 0 here
			// points at 3 o'clock.
			var angles = new[] { 300, 330, 0, 30, 60, 90, 120, 150, 180, 210, 240, 270 };

			for (int i = 1; i <= 12; i++)
				Hours.Add(new HourObject { Value = i, Angle = angles[i - 1] });
			
			// For i = 24 the Value becomes 0 with angle angles[11] = 270. For i = 15 the Value is
			// 15 with angle 0.
			for (int i = 13; i <= 24; i++)
				Hours.Add(new HourObject { Meridiem = "PM", Value = (i == 24 ? 0 : i), Angle = angles[i - 12 - 1] });

			HoursDataContext.DataContext = Hours.Where(x => x.Meridiem == "AM").ToList();
		}

		/// <summary>
		/// Throws if no hour or no minute is selected. The PM entry built from 24 yields hour 0.
		/// </summary>
		public TimeOnly CurrentHour
		{
			get
			{
				if (SelectedHour == null)
				{
					throw new Exception("hour not selected");
				}

				var minute = SelectedHour.Minutes
					.Where(x => x.IsSelected)
					.FirstOrDefault();

				if(minute == null)
				{
					throw new Exception("minute not selected");
				}

				return new TimeOnly(SelectedHour.Value, minute.Value);
			}
		}

		/// <summary>
		/// Example rule 9:30 to 11:50: hour 10 is disabled, minutes of 9 from 30 up are disabled,
		/// and 9 stays enabled because 30 &gt;= 15. Minutes of 11 up to 50 are disabled, and 11
		/// itself is disabled because 50 &gt; 45. If Start.Hour &gt;= End.Hour, no hour lies in
		/// between.
		/// </summary>
		public void SetDisabledRules(List<TimeRule> timeRules)
		{
			foreach (var item in timeRules)
			{
				Hours
					.Where(x => x.Value > item.Start.Hour && x.Value < item.End.Hour)
					.ToList()
					.ForEach(x => 
					{
						x.Enabled = false;
						x.NotifyPropertyChanged("Enabled");
					});

				// Every value from 0 to 23 exists in Hours, so this lookup finds an entry for any
				// TimeOnly hour.
				var Start = Hours.Where(x => x.Value == item.Start.Hour).FirstOrDefault();
				Start.Minutes.Where(x => x.Value >= item.Start.Minute)
					.ToList()
					.ForEach(x =>
					{
						x.Enabled = false;
						x.NotifyPropertyChanged("Enabled");
					});

				if (item.Start.Minute < 15)
				{
					Start.Enabled = false;
					Start.NotifyPropertyChanged("Enabled");
				}


				var End = Hours.Where(x => x.Value == item.End.Hour).FirstOrDefault();
				End.Minutes.Where(x => x.Value <= item.End.Minute)
					.ToList()
					.ForEach(x =>
					{
						x.Enabled = false;
						x.NotifyPropertyChanged("Enabled");
					});

				if (item.End.Minute > 45)
				{
					End.Enabled = false;
					End.NotifyPropertyChanged("Enabled");
				}

				// Any hour left with no enabled minute is disabled as well.
				Hours.Where(x => x.Minutes.Where(m => m.Enabled).FirstOrDefault() == null)
					.ToList()
					.ForEach(x =>
					{
						x.Enabled = false;
						x.NotifyPropertyChanged("Enabled");
					});

			}
			// This shows the AM list whatever Meridiem currently holds.
			HoursDataContext.DataContext = Hours.Where(x => x.Meridiem == "AM").ToList();
		}

		public void Reset()
		{
			HoursDataContext.DataContext = Hours.Where(x => x.Meridiem == "AM").ToList();
			Hours.ForEach(x => x.IsSelected = false);
			Hours.ForEach(x => x.NotifyPropertyChanged("IsSelected"));
			Hours.ForEach(x => x.Enabled = true);
			Hours.ForEach(x => x.NotifyPropertyChanged("Enabled"));
			Hours.ForEach(x => x.Enabled = true);
			Hours.ForEach(x => x.NotifyPropertyChanged("Enabled"));
			Hours.ForEach(h => h.Minutes.ForEach(m => m.Enabled = true));
			Hours.ForEach(h => h.Minutes.ForEach(m => m.NotifyPropertyChanged("Enabled")));
			Hour.Content = "00";
			Minute.Content = "00";
			Meridiem = "AM";
			ClockMinuteHand.Visibility = Visibility.Hidden;
			ClockHourHand.Visibility = Visibility.Hidden;
			MeridiemAM.IsChecked = true;
			MeridiemPM.IsChecked = false;

			// This final call clears SelectedHour and hides the minutes panel. The Enabled flags
			// were restored above.
			AnteMeridiemButton_Switch();
		}
	}

	public class TimeRule
	{
		public TimeOnly Start { get; set; }
		public TimeOnly End { get; set; }
	}
}
