/*
 * Validates the settings once in the constructor and exposes them only through get-only
 * properties, so every instance that exists has passed both checks and cannot change afterwards.
 * Because it is a record, two instances with the same values compare equal, and the nested
 * district options are compared by value as well.
 */
using System;

using ZALDERIX.Documents.Reports.GrossReceipts.Revision201804.Domain;

namespace ZALDERIX.Documents.Reports.GrossReceipts.Revision201804.Query
{
    /// <summary>
    /// Specifies how an invoice query should 
    /// be performed. 
    /// </summary>
    public sealed record QueryOptions
    {
        /// <summary>
        /// The start of the invoice date range to 
        /// include in the query's result.
        /// </summary>
        public DateTime Start { get; }

        /// <summary>
        /// The end of the invoice date range to 
        /// include in the query's result.
        /// </summary>
        public DateTime End { get; }

        /// <summary>
        /// The logical field by which the query is sorted.
        /// </summary>
        public SortBy SortBy { get; }

        /// <summary>
        /// Specifies whether the query can include official
        /// or private invoices.
        /// </summary>
        public OfficialOrPrivate OfficialOrPrivate { get; }

        /// <summary>
        /// Specifies whether the query should filter invoice
        /// records by a federal duty district code.
        /// </summary>
        public FederalDutyDistrictOptions? FederalDutyDistrictOptions { get; }

        /// <summary>
        /// Creates a new instance of the <see cref="QueryOptions"/> class.
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <param name="sortBy"></param>
        /// <param name="officialOrPrivate"></param>
        /// <param name="federalDutyDistrictOptions"></param>
        public QueryOptions(
            DateTime start,
            DateTime end,
            SortBy sortBy,
            OfficialOrPrivate officialOrPrivate,
            FederalDutyDistrictOptions? federalDutyDistrictOptions)
        {
            // Equal dates pass, so a range whose start and end are the same instant is valid.
            // DateTime comparison uses ticks, including the time of day, and ignores Kind.
            if (end < start)
            {
                // This exception carries no parameter name, unlike the district check below.
                throw new ArgumentException(
                    "End date cannot begin before the start date.");
            }

            // Any value other than Official counts as allowing private invoices. So a district
            // filter is accepted only together with Official, and null is always accepted.
            if (officialOrPrivate != OfficialOrPrivate.Official &&
                federalDutyDistrictOptions != null)
            {
                // The parameter name is set so ParamName points at the district options.
                throw new ArgumentException(
                    "Providing duty district code options is not allowed when the options " +
                    "allow private invoices.",
                    nameof(federalDutyDistrictOptions));
            }
            
            // Assignment comes after both checks, so a thrown exception never leaves a partly
            // built object.
            this.Start = start;
            this.End = end;
            this.SortBy = sortBy;
            this.OfficialOrPrivate = officialOrPrivate;
            this.FederalDutyDistrictOptions = federalDutyDistrictOptions;
        }
    }
}
