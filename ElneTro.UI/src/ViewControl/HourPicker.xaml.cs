/*
 * Hour and minute entries for a dial, each with a value, angle, selection and enabled flag, plus
 * display text; every hour owns its quarter-hour minute entries.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace ElneTro.UI.ViewControl
{
	public class HourObject : INotifyPropertyChanged
	{
		public int Value { get; set; }	
		public string Meridiem { get; set; } = "AM";
		public bool IsSelected { get; set; }
		public bool Enabled { get; set; } = true;
		public int Angle { get; set; }
		/// <summary>
		/// The initializer runs per instance, so each hour gets its own four minute entries; angles
		/// step by 90 from 270, wrapping to 0 at 15.
		/// </summary>
		public List<MinuteObject> Minutes { get; set; } = new List<MinuteObject>()
		{
			new MinuteObject(){Value = 0, Angle = 270 },
			new MinuteObject(){Value = 15, Angle = 0},
			new MinuteObject(){Value = 30, Angle = 90},
			new MinuteObject(){Value = 45, Angle = 180}
		};

		public event PropertyChangedEventHandler? PropertyChanged;
		/// <summary>
		/// Property setters never call this; callers pass the changed name themselves.
		/// </summary>
		public void NotifyPropertyChanged(string propName)
		{
			this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propName));
		}

		public override string ToString()
		{
			// Any Meridiem other than exactly "AM" lands here, e.g. 24 gives "00", 13 gives "13".
			if(this.Meridiem != "AM")
			{
				if(this.Value == 24)
				return "00";
				return this.Value.ToString();
			}
			// AM pads to two digits, e.g. 7 gives "07".
			return this.Value.ToString().PadLeft(2, '0');
		}
	}
	public class MinuteObject : INotifyPropertyChanged
	{
		public int Value { get; set; }
		public bool IsSelected { get; set; }
		public bool Enabled { get; set; } = true;
		public int Angle { get; set; }

		public event PropertyChangedEventHandler? PropertyChanged;
		public void NotifyPropertyChanged(string propName)
		{
			this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propName));
		}
		public override string ToString()
		{
			return this.Value.ToString().PadLeft(2, '0');
		}
	}
}
