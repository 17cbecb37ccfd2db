/*
 * The report year and the private income that the database does not hold, which the reporter
 * enters before the report is run.
 */
using ZALDERIX.Domain.Models;

namespace ZALDERIX.Documents.Reports.AO40B.Revision201612.Query
{
    public sealed record QueryOptions
    {
        public int Year { get; }
        public Money AdditionalPrivateReceiptsForTranscripts { get; }
        public Money AdditionalPrivateAttendanceFees { get; }
        public Money AdditionalPrivateSalaryDividendsTrustFundsAndOther { get; }

        public QueryOptions(int year,
                            Money additionalPrivateReceiptsForTranscripts,
                            Money additionalPrivateAttendanceFees,
                            Money additionalPrivateSalaryDividendsTrustFundsAndOther)
        {
            Year = year;
            AdditionalPrivateReceiptsForTranscripts = additionalPrivateReceiptsForTranscripts;
            AdditionalPrivateAttendanceFees = additionalPrivateAttendanceFees;
            AdditionalPrivateSalaryDividendsTrustFundsAndOther = additionalPrivateSalaryDividendsTrustFundsAndOther;
        }
    }
}
