/*
 * Turns one domain ledger item into a spreadsheet row for CreateWorksheet, which writes each
 * public property as a column under a header row. DateTime and DateTime? columns get the current
 * culture's short date format, and XlsxFormat-derived attributes set a column's number format. The
 * mapping matches TranscriptCollectionViewItem, except that the appeal stays a bool and there is
 * no "X" string.
 */
using System;
using System.ComponentModel;
using ZALDERIX.Documents.Reports.TranscriptCollections.Revision202310.Domain;

namespace ZALDERIX.ReportGen.TranscriptCollectionsLedger.ViewModels
{
    public sealed class XlsxItemViewModel
    {
        /// <summary>
        /// CreateWorksheet numbers columns by the order of GetProperties, so moving a property
        /// moves both its column and the format applied to it.
        /// </summary>
        public string Name { get; }
        public string CaseStyle { get; }
        public string CaseNo { get; }
        public bool IsAnAppeal { get; }
        /// <summary>
        /// DateTime columns, including this one, are given
        /// DateTimeFormatInfo.CurrentInfo.ShortDatePattern during export.
        /// </summary>
        public DateTime OrderDate { get; }
        public DateTime? DeliveryDate { get; }
        public int InvoiceNo { get; }

        public bool ArraignmentPleaSentencing { get; }
        public bool ProvidedJudicialOfficer { get; }
        public int CivilOrdinary { get; }
        public int CivilDay14 { get; }
        public int CivilExpedited { get; }
        public int CivilDay3 { get; }
        public int CivilDaily { get; }
        public int CivilHourly { get; }
        public int CivilRealtimeAttorney { get; }
        public int CivilRealtimeCJA { get; }
        public int CivilRealtimeOther { get; }
        public int CivilCopies { get; }

        /// <summary>
        /// The DisplayName gives this column the header CivilCopyType instead of the property name.
        /// </summary>
        [DisplayName("CivilCopyType")]
        public string CivilCopyTypeString { get; }
        public int CriminalOrdinary { get; }
        public int CriminalDay14 { get; }
        public int CriminalExpedited { get; }
        public int CriminalDay3 { get; }
        public int CriminalDaily { get; }
        public int CriminalHourly { get; }
        public int CriminalRealtimeAttorney { get; }
        public int CriminalRealtimeCJA { get; }
        public int CriminalRealtimeOther { get; }
        public int CriminalCopies { get; }

        /// <summary>
        /// This column's header becomes CriminalCopyType in the same way.
        /// </summary>
        [DisplayName("CriminalCopyType")]
        public string CriminalCopyTypeString { get; }

        public DateTime? PaymentDate { get; }

        /// <summary>
        /// XlsxMoney applies the "0.00" number format to this column, so 5 is shown as 5.00.
        /// </summary>
        [XlsxMoney]
        public decimal PaymentAmount { get; }

        public XlsxItemViewModel(Item item)
        {
            Name = item.ClientName;
            CaseStyle = item.CaseCaption;
            CaseNo = item.CaseNumber;
            IsAnAppeal = item.IsAppeal;
            OrderDate = item.DateOrdered;
            DeliveryDate = item.DateDelivered;
            InvoiceNo = item.InvoiceNumber;
            ArraignmentPleaSentencing = item.IsArraignmentPleaOrSentencing;
            ProvidedJudicialOfficer = item.IsProvidedToJudicialOfficer;
            CivilOrdinary = item.Civil30Day;
            CivilDay14 = item.Civil14Day;
            CivilExpedited = item.Civil7Day;
            CivilDay3 = item.Civil3Day;
            CivilDaily = item.CivilNextDay;
            CivilHourly = item.Civil2Hour;
            CivilRealtimeAttorney = item.CivilRealtimeUSAttorney;
            CivilRealtimeCJA = item.CivilRealtimeCJAPublicDefender;
            CivilRealtimeOther = item.CivilRealtimeOther;
            CivilCopies = item.CivilCopy;
            CivilCopyTypeString = GetCopyTypeString(item.CivilCopyKind);

            CriminalOrdinary = item.Criminal30Day;
            CriminalDay14 = item.Criminal14Day;
            CriminalExpedited = item.Criminal7Day;
            CriminalDay3 = item.Criminal3Day;
            CriminalDaily = item.CriminalNextDay;
            CriminalHourly = item.Criminal2Hour;
            CriminalRealtimeAttorney = item.CriminalRealtimeUSAttorney;
            CriminalRealtimeCJA = item.CriminalRealtimeCJAPublicDefender;
            CriminalRealtimeOther = item.CriminalRealtimeOther;
            CriminalCopies = item.CriminalCopy;
            CriminalCopyTypeString = GetCopyTypeString(item.CriminalCopyKind);

            PaymentDate = item.DatePaid;
            // A missing amount becomes 0M, so the money column has no blank cells.
            PaymentAmount = (decimal?)item.PaymentAmount ?? 0M;
        }

        /// <summary>
        /// Gives the same codes as the print row, for example Hourly becomes "(H)", and null or an
        /// unlisted kind becomes an empty string.
        /// </summary>
        private string GetCopyTypeString(CopyKind? ck)
        {
            string Format(string typeCode) => $@"({typeCode.ToUpperInvariant()})";
            return ck switch
            {
                CopyKind.Ordinary => Format("30"),
                CopyKind.Day14 => Format("14"),
                CopyKind.Expedited => Format("7"),
                CopyKind.Day3 => Format("3"),
                CopyKind.Daily => Format("N"),
                CopyKind.Hourly => Format("H"),
                CopyKind.Realtime => Format("M"),
                _ => ""
            };
        }
    }
}
