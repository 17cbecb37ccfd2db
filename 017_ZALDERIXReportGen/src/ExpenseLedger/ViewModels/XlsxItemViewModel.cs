/*
 * Defines one row of the expense ledger's Excel export. ExpenseLedgerReport.ExportXlsx builds one
 * row per report item from an ExpenseViewItem and hands the rows to XlsxUtils.CreateWorksheet.
 * Each property carries its column caption in DisplayName, and every amount column is also tagged
 * with XlsxMoney. The constructor is a straight copy, so any conversion belongs in
 * ExpenseViewItem, which feeds both this row and the printed pages.
 */
using System;
using System.ComponentModel;

namespace ZALDERIX.ReportGen.ExpenseLedger.ViewModels
{
    public sealed class XlsxItemViewModel
    {
        [DisplayName("Payee")]
        public string Payee { get; }

        /// <summary>
        /// Date is passed through as a full DateTime from the item, with whatever time of day it
        /// holds.
        /// </summary>
        [DisplayName("Date")]
        public DateTime Date { get; }

        [DisplayName("Check Number")]
        public string CheckNumber { get; }

        [DisplayName("Invoice Number")]
        public string InvoiceNumber { get; }

        /// <summary>
        /// This holds the one-letter code "O" or "P" produced by ExpenseViewItem, not the full
        /// word.
        /// </summary>
        [DisplayName("Official or Private")]
        public string OfficialOrPrivate { get; }

        [DisplayName("Substitutes for Absences")]
        [XlsxMoney]
        public decimal AbsenceSub { get; }

        [DisplayName("Substitutes for Transcripts")]
        [XlsxMoney]
        public decimal TranscriptSub { get; }

        [DisplayName("Note Readers")]
        [XlsxMoney]
        public decimal NoteReaders { get; }

        [DisplayName("Transcribers")]
        [XlsxMoney]
        public decimal Transcribers { get; }

        [DisplayName("Typists")]
        [XlsxMoney]
        public decimal Typists { get; }

        /// <summary>
        /// The caption reads Scopists while the property is Scopers, so renaming the property does
        /// not change the header text.
        /// </summary>
        [DisplayName("Scopists")]
        [XlsxMoney]
        public decimal Scopers { get; }

        [DisplayName("Other Clerical Personnel")]
        [XlsxMoney]
        public decimal OtherClerical { get; }

        [DisplayName("Employer Contributions")]
        [XlsxMoney]
        public decimal EmployerContributions { get; }

        [DisplayName("Travel to Private Reporting")]
        [XlsxMoney]
        public decimal TravelForPrivate { get; }

        [DisplayName("Travel by Substitutes")]
        [XlsxMoney]
        public decimal TravelBySubstitutes { get; }

        /// <summary>
        /// The caption mentions office space only, but the value is the office space and utilities
        /// figure.
        /// </summary>
        [DisplayName("Rent for Office Space")]
        [XlsxMoney]
        public decimal RentOfficeSpaceUtilities { get; }

        [DisplayName("Rent for Copy")]
        [XlsxMoney]
        public decimal CopyRent { get; }

        [DisplayName("Rent for CAT")]
        [XlsxMoney]
        public decimal CatRent { get; }

        [DisplayName("Rent for Other")]
        [XlsxMoney]
        public decimal OtherRent { get; }

        [DisplayName("Equipment Repairs")]
        [XlsxMoney]
        public decimal EquipmentRepairs { get; }

        [DisplayName("Postage")]
        [XlsxMoney]
        public decimal Postage { get; }

        [DisplayName("Telephone")]
        [XlsxMoney]
        public decimal Telephone { get; }

        [DisplayName("Other Communication")]
        [XlsxMoney]
        public decimal OtherCommunication { get; }

        [DisplayName("Supplies and Materials")]
        [XlsxMoney]
        public decimal SuppliesMaterials { get; }

        [DisplayName("Other")]
        [XlsxMoney]
        public decimal Other { get; }

        /// <summary>
        /// Total comes from the domain item through ExpenseViewItem and is not recomputed from this
        /// row's columns.
        /// </summary>
        [DisplayName("Total")]
        [XlsxMoney]
        public decimal Total { get; }

        /// <summary>
        /// Every value is copied unchanged, because the O/P code and the decimal casts have already
        /// been applied in ExpenseViewItem.
        /// </summary>
        public XlsxItemViewModel(ExpenseViewItem vm)
        {
            this.Payee = vm.Payee;
            this.Date = vm.Date;
            this.CheckNumber = vm.CheckNumber;
            this.InvoiceNumber = vm.InvoiceNumber;
            this.OfficialOrPrivate = vm.OfficialOrPrivate;
            this.AbsenceSub = vm.AbsenceSub;
            this.TranscriptSub = vm.TranscriptSub;
            this.NoteReaders = vm.NoteReaders;
            this.Transcribers = vm.Transcribers;
            this.Typists = vm.Typists;
            this.Scopers = vm.Scopers;
            this.OtherClerical = vm.OtherClerical;
            this.EmployerContributions = vm.EmployerContributions;
            this.TravelForPrivate = vm.TravelForPrivate;
            this.TravelBySubstitutes = vm.TravelBySubstitutes;
            this.RentOfficeSpaceUtilities = vm.RentOfficeSpaceUtilities;
            this.CopyRent = vm.CopyRent;
            this.CatRent = vm.CatRent;
            this.OtherRent = vm.OtherRent;
            this.EquipmentRepairs = vm.EquipmentRepairs;
            this.Postage = vm.Postage;
            this.Telephone = vm.Telephone;
            this.OtherCommunication = vm.OtherCommunication;
            this.SuppliesMaterials = vm.SuppliesMaterials;
            this.Other = vm.Other;
            this.Total = vm.Total;
        }
    }
}
