/*
 * Pairs an optional district code with a flag that keeps invoices whose block 12 is empty. It is
 * an immutable record with value equality and no validation of its own.
 */
namespace ZALDERIX.Documents.Reports.GrossReceipts.Revision201804.Query
{
    /// <summary>
    /// Specifies how an invoice query should filter records by federal
    /// duty district code.
    /// </summary>
    public sealed record FederalDutyDistrictOptions
    {
        /// <summary>
        /// Gets the federal duty district code of the designation specified
        /// in block 12 to filter invoices by.
        /// </summary>
        public string? Code { get; }

        /// <summary>
        /// Specifies whether invoices whose block 12 is empty should be
        /// included in the query result.
        /// </summary>
        public bool IncludeNullCodes { get; }

        /// <summary>
        /// Creates a new instance of the <see cref="FederalDutyDistrictOptions"/> class.
        /// </summary>
        /// <param name="code"></param>
        /// <param name="includeNullCodes"></param>
        public FederalDutyDistrictOptions(string? code, bool includeNullCodes)
        {
            // Code is stored as given, so null, empty or any other string is accepted. Nothing
            // links Code to IncludeNullCodes.
            this.Code = code;
            this.IncludeNullCodes = includeNullCodes;
        }
    }
}
