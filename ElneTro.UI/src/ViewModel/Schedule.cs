/*
 * Plain data holders with no logic: a schedule groups weeks, each a list of days with start and
 * end times, together with breaks, closed days and one-off closure dates, and can point at one
 * selected week and day.
 */
using System;
using System.Collections.Generic;

namespace ElneTro.UI.ViewModel
{
    public class Schedule
    {
        public int WorkedHour { get; set; }
        public List<int> ClosedDay { get; set; }
        public List<DateTime> ExceptionalClosureList { get; set; }
        public List<Week> WeekList { get; set; }
        public List<Break> BreakList { get; set; }
        public Week? SelectedWeek { get; set; }
        public Day? SelectedDay { get; set; }

    }

    public class Week
    {
        public int IsDefault { get; set; }

        public int WeekNumber { get; set; }

        public List<Day> DayList { get; set; }
    }

    public class Day
    {
        public int DayNumber { get; set; }
        public DateTime HourStart { get; set; }
        public DateTime HourEnd { get; set; }
    }

    public class Break
    {
        public int DayNumber { get; set; }
        /// <summary>
        /// Unlike DayNumber, the Day, WeekNumber and Year of a break may each be left null.
        /// </summary>
        public int? Day { get; set; }
        public int? WeekNumber { get; set; }
        public int? Year { get; set; }
        public DateTime HourStart { get; set; }
        public DateTime HourEnd { get; set; }
    }
}
