namespace ZALDERIX.Documents.Reports.GrossReceipts.Revision201804.Query
{
    /// <summary>
    /// Enumerates the possible ways to sort an invoice query.
    /// </summary>
    public enum SortBy
    {
        /// <summary>
        /// Sorts query results by payment date.
        /// </summary>
        PaymentDate,

        /// <summary>
        /// Sorts query results by client name.
        /// </summary>
        ClientName,

        /// <summary>
        /// Sorts query results by the client's firm name.
        /// </summary>
        FirmName

    }
}
