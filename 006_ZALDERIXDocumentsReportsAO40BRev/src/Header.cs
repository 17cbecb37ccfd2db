/*
 * Holds the identifying details at the top of a report: the reporter's name and employee id, the
 * district, the official duty station and the calendar year. The four strings are trimmed and must
 * not be null. Equality compares all five values.
 */
using System;
using System.Collections.Generic;

namespace ZALDERIX.Documents.Reports.AO40B.Revision201612.Domain
{
    public sealed class Header : IEquatable<Header>
    {
        public string NameOfReporter { get; }
        public string EmployeeId { get; }

        public string District { get; }
        public string OfficialDutyStation { get; }

        public int CalendarYear { get; }

        public Header(
            string nameOfReporter,
            string employeeId,
            string district,
            string officialDutyStation,
            int calendarYear)
        {
            // ?. skips Trim on null, and ?? then throws, so a null argument fails here. Non-null
            // text is stored without its leading and trailing whitespace, so " Smith " and "Smith"
            // are stored and compared the same way.
            NameOfReporter = nameOfReporter?.Trim() ?? throw new ArgumentNullException(nameof(nameOfReporter)) ;
            EmployeeId = employeeId?.Trim() ?? throw new ArgumentNullException(nameof(employeeId)) ;
            District = district?.Trim() ?? throw new ArgumentNullException(nameof(district)) ;
            OfficialDutyStation = officialDutyStation?.Trim() ?? throw new ArgumentNullException(nameof(officialDutyStation));
            CalendarYear = calendarYear;
        }

        /// <summary>
        /// Compares strings by ordinal value, so differences in case count. A null other gives
        /// false.
        /// </summary>
        public bool Equals(Header other) =>
            !(other is null) &&
                   NameOfReporter == other.NameOfReporter &&
                   EmployeeId == other.EmployeeId &&
                   District == other.District &&
                   OfficialDutyStation == other.OfficialDutyStation &&
                   CalendarYear == other.CalendarYear;

        public override bool Equals(object obj) =>
            Equals(obj as Header);

        /// <summary>
        /// Folds in the same five fields that Equals compares.
        /// </summary>
        public override int GetHashCode()
        {
            int hashCode = 353024303;
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(NameOfReporter);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(EmployeeId);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(District);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(OfficialDutyStation);
            hashCode = hashCode * -1521134295 + CalendarYear.GetHashCode();
            return hashCode;
        }

        /// <summary>
        /// The comparer deals with null operands before it calls the typed Equals, which keeps this
        /// operator from calling itself.
        /// </summary>
        public static bool operator ==(Header left, Header right) =>
            EqualityComparer<Header>.Default.Equals(left!, right!);
        public static bool operator !=(Header left, Header right) =>
            !(left == right);
    }
}
