using System;
using ZALDERIX.Documents.Reports.Expenses.Revision198711.Domain;

namespace ZALDERIX.ReportGen.ExpenseLedger.ViewModels
{
    public sealed class ExpenseViewItem : PrintViewModelBase
    {
        public ExpenseViewItem(Item item)
        {
            this.Date = item.Date;
            this.Payee = item.PayeeName;
            this.InvoiceNumber = item.InvoiceNumber;
            this.CheckNumber = item.CheckNumber;
            switch (item.OfficialOrPrivate)
            {
                case ItemOfficialOrPrivate.Official:
                    this.OfficialOrPrivate = "O";
                    break;

                case ItemOfficialOrPrivate.Private:
                    this.OfficialOrPrivate = "P";
                    break;

                default:
                    throw new ZALDERIX.Domain.EnumCaseNotImplementedException(item.OfficialOrPrivate);
            }
            this.AbsenceSub = (decimal)item.SubstituteAbsence;
            this.TranscriptSub = (decimal)item.SubstituteTranscript;
            this.NoteReaders = (decimal)item.NoteReaders;
            this.Transcribers = (decimal)item.Transcribers;
            this.Typists = (decimal)item.Typists;
            this.Scopers = (decimal)item.Scopists;
            this.OtherClerical = (decimal)item.OtherClerical;
            this.EmployerContributions = (decimal)item.EmployerContributions;
            this.TravelForPrivate = (decimal)item.TravelForPrivate;
            this.TravelBySubstitutes = (decimal)item.TravelBySubstitutes;
            this.RentOfficeSpaceUtilities = (decimal)item.RentOfficeSpaceUtilities;
            this.CopyRent = (decimal)item.RentCopyEquipment;
            this.CatRent = (decimal)item.RentCatEquipment;
            this.OtherRent = (decimal)item.RentOther;
            this.EquipmentRepairs = (decimal)item.EquipmentRepairs;
            this.Postage = (decimal)item.Postage;
            this.Telephone = (decimal)item.Telephone;
            this.OtherCommunication = (decimal)item.OtherCommunications;
            this.SuppliesMaterials = (decimal)item.SuppliesMaterials;
            this.Other = (decimal)item.Other;
            this.Total = (decimal)item.Total;
        }

        /// <summary>
        /// Name of the person paid.
        /// </summary>
        public string Payee { get; }

        /// <summary>
        /// Date the fee was incurred.
        /// </summary>
        public DateTime Date { get; }

        /// <summary>
        /// Reference number from the check.
        /// </summary>
        public string CheckNumber { get; }

        /// <summary>
        /// Reference number from an invoice.
        /// </summary>
        public string InvoiceNumber { get; }

        /// <summary>
        /// Whether the cost is official or private work.
        /// </summary>
        public string OfficialOrPrivate { get; }

        /// <summary>
        /// Expense for a substitute reporter regarding absences.
        /// </summary>
        public decimal AbsenceSub { get; }

        /// <summary>
        /// Expense for a substitute reporter regarding transcripts.
        /// </summary>
        public decimal TranscriptSub { get; }

        /// <summary>
        /// Expense for a person taking notes.
        /// </summary>
        public decimal NoteReaders { get; }

        /// <summary>
        /// Expense for a person transcribing.
        /// </summary>
        public decimal Transcribers { get; }

        /// <summary>
        /// Expense for a person typing.
        /// </summary>
        public decimal Typists { get; }

        /// <summary>
        /// Expense for a scopist.
        /// </summary>
        public decimal Scopers { get; }

        /// <summary>
        /// Expense for other clerical personnel.
        /// </summary>
        public decimal OtherClerical { get; }

        /// <summary>
        /// Employer contributions.
        /// </summary>
        public decimal EmployerContributions { get; }

        /// <summary>
        /// Expense for travel to private reporting.
        /// </summary>
        public decimal TravelForPrivate { get; }

        /// <summary>
        /// Expense for travel by substitute reporters.
        /// </summary>
        public decimal TravelBySubstitutes { get; }

        /// <summary>
        /// Pertains to rent of office space including utilities.
        /// </summary>
        public decimal RentOfficeSpaceUtilities { get; }

        /// <summary>
        /// The rent for a copying device.
        /// </summary>
        public decimal CopyRent { get; }

        /// <summary>
        /// The rent for CAT equipment.
        /// </summary>
        public decimal CatRent { get; }

        /// <summary>
        /// Other rent.
        /// </summary>
        public decimal OtherRent { get; }

        /// <summary>
        /// Expense for equipment repairs.
        /// </summary>
        public decimal EquipmentRepairs { get; }

        /// <summary>
        /// The cost for mail or delivery services.
        /// </summary>
        public decimal Postage { get; }

        /// <summary>
        /// Telephone expenses.
        /// </summary>
        public decimal Telephone { get; }

        /// <summary>
        /// Other communication expenses.
        /// </summary>
        public decimal OtherCommunication { get; }

        /// <summary>
        /// Supplies and materials.
        /// </summary>
        public decimal SuppliesMaterials { get; }

        /// <summary>
        /// Any other expenses.
        /// </summary>
        public decimal Other { get; }

        /// <summary>
        /// The sum of all the fees for a single line item.
        /// </summary>
        public decimal Total { get; }
    }
}
