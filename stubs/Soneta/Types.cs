/*
 * Stand-in for the enova365 host's Soneta.Types: a calendar date and an amount in a currency.
 * Not the host's code; only the members the plug-in calls.
 */
using System;
using System.Globalization;

namespace Soneta.Types
{
    /// <summary>
    /// Date drops the time of day and compares by the day alone; Currency pairs a decimal with a
    /// symbol that reads as empty when unset.
    /// </summary>
    public struct Date : IComparable
    {
        readonly DateTime data;

        public Date(DateTime data)
        {
            this.data = data.Date;
        }

        public Date(int rok, int miesiac, int dzien)
        {
            data = new DateTime(rok, miesiac, dzien);
        }

        public static explicit operator DateTime(Date d)
        {
            return d.data;
        }

        public int CompareTo(object obj)
        {
            return data.CompareTo(((Date)obj).data);
        }

        public static bool operator <(Date a, Date b) { return a.data < b.data; }
        public static bool operator >(Date a, Date b) { return a.data > b.data; }
        public static bool operator <=(Date a, Date b) { return a.data <= b.data; }
        public static bool operator >=(Date a, Date b) { return a.data >= b.data; }

        public override string ToString()
        {
            return data.ToShortDateString();
        }
    }

    public struct Currency
    {
        readonly string symbol;

        public Currency(decimal value, string symbol)
        {
            Value = value;
            this.symbol = symbol;
        }

        public decimal Value { get; }

        public string Symbol
        {
            get { return symbol ?? ""; }
        }

        public override string ToString()
        {
            return Value.ToString("0.00", CultureInfo.CurrentCulture) + " " + Symbol;
        }
    }
}
