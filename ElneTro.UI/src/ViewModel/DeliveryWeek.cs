using System.Collections.Generic;

namespace ElneTro.UI.ViewModel
{
    /// <summary>
    /// The seven pickup days that Cart.DeliveryWeek offers from a given date.
    /// </summary>
    public class DeliveryWeek
    {
        public int Number { get; set; }
        public string MonthName { get; set; }
        public int Year { get; set; }
        public List<DeliveryDay> DayList { get; set; }
    }

    public class DeliveryDay
    {
        public int Number { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// The DayOfWeek number, Sunday 0.
        /// </summary>
        public int Position { get; set; }
        public string ShortName { get; set; }
        public string MonthShortName { get; set; }
        public int MonthNumber { get; set; }
        public int YearNumber { get; set; }
        public bool Available { get; set; }
        public bool IsSelected { get; set; }
    }
}
