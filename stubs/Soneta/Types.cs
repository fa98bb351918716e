// Stand-in for the ERP host (Soneta.Types): a day and a range of days. Not the host itself.
using System;

namespace Soneta.Types
{
    public struct Date
    {
        private readonly DateTime value;

        public Date(DateTime value) => this.value = value.Date;
        public Date(int year, int month, int day) : this(new DateTime(year, month, day)) { }

        public static Date Today => new Date(DateTime.Today);

        public Date FirstDayMonth() => new Date(value.Year, value.Month, 1);
        public Date LastDayMonth() => FirstDayMonth().AddMonths(1).AddDays(-1);
        public Date AddMonths(int n) => new Date(value.AddMonths(n));
        public Date AddDays(int n) => new Date(value.AddDays(n));

        public static implicit operator DateTime(Date d) => d.value;
        public override string ToString() => value.ToString("yyyy-MM-dd");
    }

    public struct FromTo
    {
        public FromTo(Date from, Date to)
        {
            From = from;
            To = to;
        }

        public Date From { get; }
        public Date To { get; }
    }

    [AttributeUsage(AttributeTargets.All)]
    public class CaptionAttribute : Attribute
    {
        public CaptionAttribute(string text) => Text = text;
        public string Text { get; }
    }
}
