/*
 * Converts one Accumulable set of column sums into decimal properties for a ledger page's total
 * rows. ExpenseLedgerViewModel builds one from the page total and one from the running total. Each
 * property matches a column of ExpenseViewItem so that the totals line up under the rows.
 */
using ZALDERIX.Documents.Reports.Expenses.Revision198711.Domain;

namespace ZALDERIX.ReportGen.ExpenseLedger.ViewModels
{
    public sealed class ExpenseViewTotal : PrintViewModelBase
    {
        /// <summary>
        /// The setters are private and are written only in the constructor, so an instance does not
        /// change once built.
        /// </summary>
        public decimal AbsenceSub { get; private set; }
        public decimal TranscriptSub { get; private set; }
        public decimal NoteReaders { get; private set; }
        public decimal Transcribers { get; private set; }
        public decimal Typists { get; private set; }
        public decimal Scopers { get; private set; }
        public decimal OtherClerical { get; private set; }
        public decimal EmployerContributions { get; private set; }
        public decimal TravelForPrivate { get; private set; }
        public decimal TravelBySubstitutes { get; private set; }
        public decimal RentOfficeSpaceUtilities { get; private set; }
        public decimal CopyRent { get; private set; }
        public decimal CatRent { get; private set; }
        public decimal OtherRent { get; private set; }
        public decimal EquipmentRepairs { get; private set; }
        public decimal Postage { get; private set; }
        public decimal Telephone { get; private set; }
        public decimal OtherCommunication { get; private set; }
        public decimal SuppliesMaterials { get; private set; }
        public decimal Other { get; private set; }
        public decimal Total { get; private set; }

        /// <summary>
        /// Each value is explicitly cast to decimal from the Accumulable member. Several names
        /// differ from their source: Scopers comes from Scopists, CopyRent from RentCopyEquipment,
        /// CatRent from RentCatEquipment, OtherRent from RentOther, and OtherCommunication from
        /// OtherCommunications. A new column therefore has to be mapped by meaning, not by name.
        /// </summary>
        public ExpenseViewTotal(Accumulable accumulable)
        {
            this.AbsenceSub = (decimal)accumulable.SubstituteAbsence;
            this.TranscriptSub = (decimal)accumulable.SubstituteTranscript;
            this.NoteReaders = (decimal)accumulable.NoteReaders;
            this.Transcribers = (decimal)accumulable.Transcribers;
            this.Typists = (decimal)accumulable.Typists;
            this.Scopers = (decimal)accumulable.Scopists;
            this.OtherClerical = (decimal)accumulable.OtherClerical;
            this.EmployerContributions = (decimal)accumulable.EmployerContributions;
            this.TravelForPrivate = (decimal)accumulable.TravelForPrivate;
            this.TravelBySubstitutes = (decimal)accumulable.TravelBySubstitutes;
            this.RentOfficeSpaceUtilities = (decimal)accumulable.RentOfficeSpaceUtilities;
            this.CopyRent = (decimal)accumulable.RentCopyEquipment;
            this.CatRent = (decimal)accumulable.RentCatEquipment;
            this.OtherRent = (decimal)accumulable.RentOther;
            this.EquipmentRepairs = (decimal)accumulable.EquipmentRepairs;
            this.Postage = (decimal)accumulable.Postage;
            this.Telephone = (decimal)accumulable.Telephone;
            this.OtherCommunication = (decimal)accumulable.OtherCommunications;
            this.SuppliesMaterials = (decimal)accumulable.SuppliesMaterials;
            this.Other = (decimal)accumulable.Other;
            // Total is copied from the accumulable rather than summed from the columns above.
            this.Total = (decimal)accumulable.Total;
        }
    }
}
