/*
 * Holds one set of ledger totals, taken from a domain accumulable. The page view model builds one
 * instance for the page's own total and another for the running total. Every count is copied once
 * in the constructor. The private setters are not assigned anywhere else, so each instance stays
 * as built and does not follow later changes to the accumulable.
 */
using ZALDERIX.Documents.Reports.TranscriptCollections.Revision202310.Domain;

namespace ZALDERIX.ReportGen.TranscriptCollectionsLedger.ViewModels
{
    public sealed class TranscriptCollectionsTotal
    {
        /// <summary>
        /// On a row this field is a bool; here it is an int taken from the accumulable, so it is
        /// read as a count of matching items rather than a flag.
        /// </summary>
        public int ArraignmentPleaSentencings { get; private set; }
        public int ProvidedJudicialOfficer { get; private set; }
        public int CivilOrdinary { get; private set; }
        public int CivilDay14 { get; private set; }
        public int CivilExpedited { get; private set; }
        public int CivilDay3 { get; private set; }
        public int CivilDaily { get; private set; }
        public int CivilHourly { get; private set; }
        public int CivilRealtimeAttorney { get; private set; }
        public int CivilRealtimeCJA { get; private set; }
        public int CivilRealtimeOther { get; private set; }
        public int CivilCopies { get; private set; }
        public int CriminalOrdinary { get; private set; }
        public int CriminalDay14 { get; private set; }
        public int CriminalExpedited { get; private set; }
        public int CriminalDay3 { get; private set; }
        public int CriminalDaily { get; private set; }
        public int CriminalHourly { get; private set; }
        public int CriminalRealtimeAttorney { get; private set; }
        public int CriminalRealtimeCJA { get; private set; }
        public int CriminalRealtimeOther { get; private set; }
        public int CriminalCopies { get; private set; }
        public decimal PaymentAmount { get; private set; }

        /// <summary>
        /// The field-to-field renaming matches the item view models: 30-day to Ordinary, 7-day to
        /// Expedited, next-day to Daily and 2-hour to Hourly.
        /// </summary>
        public TranscriptCollectionsTotal(Accumulable accumulable)
        {
            ArraignmentPleaSentencings = accumulable.ArraignmentPleaOrSentencing;
            ProvidedJudicialOfficer = accumulable.ProvidedToJudicialOfficer;
            CivilOrdinary = accumulable.Civil30Day;
            CivilDay14 = accumulable.Civil14Day;
            CivilExpedited = accumulable.Civil7Day;
            CivilDay3 = accumulable.Civil3Day;
            CivilDaily = accumulable.CivilNextDay;
            CivilHourly = accumulable.Civil2Hour;
            CivilRealtimeAttorney = accumulable.CivilRealtimeUSAttorney;
            CivilRealtimeCJA = accumulable.CivilRealtimeCJAPublicDefender;
            CivilRealtimeOther = accumulable.CivilRealtimeOther;
            CivilCopies = accumulable.CivilCopy;
            CriminalOrdinary = accumulable.Criminal30Day;
            CriminalDay14 = accumulable.Criminal14Day;
            CriminalExpedited = accumulable.Criminal7Day;
            CriminalDay3 = accumulable.Criminal3Day;
            CriminalDaily = accumulable.CriminalNextDay;
            CriminalHourly = accumulable.Criminal2Hour;
            CriminalRealtimeAttorney = accumulable.CriminalRealtimeUSAttorney;
            CriminalRealtimeCJA = accumulable.CriminalRealtimeCJAPublicDefender;
            CriminalRealtimeOther = accumulable.CriminalRealtimeOther;
            CriminalCopies = accumulable.CriminalCopy;
            // This is a plain explicit cast with no null fallback, unlike the item view models,
            // which turn a missing amount into 0M.
            PaymentAmount = (decimal)accumulable.PaymentAmount;
        }
    }
}
