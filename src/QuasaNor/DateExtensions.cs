/*
 * Converts between DateTime and NSDate by counting seconds from a UTC reference instant, passing
 * through UTC both ways.
 */
using System;

using Foundation;

namespace QuasaNor
{
    /// <summary>
    /// Conversions between DateTime and NSDate (seconds since 2001-01-01 UTC) for the date pickers.
    /// </summary>
    public static class DateExtensions
    {
        static readonly DateTime referenceDate = new DateTime(2001, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        public static NSDate ToNSDate(this DateTime date)
        {
            // An Unspecified kind is taken as local time, so ToUniversalTime shifts it by the
            // local offset.
            if (date.Kind == DateTimeKind.Unspecified)
                date = DateTime.SpecifyKind(date, DateTimeKind.Local);
            return NSDate.FromTimeIntervalSinceReferenceDate((date.ToUniversalTime() - referenceDate).TotalSeconds);
        }

        public static DateTime ToDateTime(this NSDate date)
        {
            return referenceDate.AddSeconds(date.SecondsSinceReferenceDate).ToLocalTime();
        }
    }
}
