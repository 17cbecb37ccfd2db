/*
 * Wraps a DateTime so it can be ordered by IComparable, and records whether the time of day should
 * be shown. UsesTime changes only the text from ToString and plays no part in ordering.
 */
using System;

namespace ZALDERIX
{
    public class ComparableDateTime : IComparable
    {
        public DateTime DateTime { get; }
        public Boolean UsesTime { get; }
        public ComparableDateTime(DateTime dateTime, Boolean usesTime)
        {
            DateTime = dateTime;
            UsesTime = usesTime;
        }

        public int CompareTo(object obj)
        {
            // This is an exact type check, so an instance of a derived class is rejected with
            // ArgumentException.
            if (obj.GetType() != typeof(ComparableDateTime))
            {
                throw new ArgumentException("Must be of type ComparableDateTime");
            }
            var comp = (ComparableDateTime)obj;
            // Order is decided by comparing the ToBinary values, which combine the ticks with the
            // DateTimeKind.
            if (comp.DateTime.ToBinary() > DateTime.ToBinary())
            {
                return -1;
            }
            else if (comp.DateTime.ToBinary() < DateTime.ToBinary())
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }

        public override string ToString()
        {
            // When UsesTime is false, any time part is dropped from the text; when it is true, a
            // 12-hour clock with AM/PM is used.
            return this.DateTime.ToString(this.UsesTime ? "MM/dd/yyyy h:mm tt" : "MM/dd/yyyy");
        }
    }
}
