/*
 * Holds the seven compensation fields of the expense statement, each checked for null in the
 * constructor, and derives Total by adding all seven with StatementField.Sum on every read.
 */
using System;

namespace ZALDERIX.ReportGen.Templates.AnnualReport.ViewModels
{
    public class ExpensesCompensationViewModel
    {
        public StatementField AbsenceSubstitute { get; }
        public StatementField HelpSubstitute { get; }
        public StatementField NoteReaders { get; }
        public StatementField Transcribers { get; }
        public StatementField Typists { get; }
        public StatementField Scopists { get; }
        public StatementField Other { get; }

        public StatementField Total => StatementField.Sum(AbsenceSubstitute, HelpSubstitute, NoteReaders, Transcribers, Typists, Scopists, Other);

        /// <summary>
        /// Constructor parameters and properties are named differently: toSubForAbsence fills
        /// AbsenceSubstitute, toSubForAssistance fills HelpSubstitute, and the remaining
        /// to-prefixed parameters fill the same-stem properties in the order listed, which is also
        /// the order Total adds them.
        /// </summary>
        public ExpensesCompensationViewModel(StatementField toSubForAbsence, StatementField toSubForAssistance, StatementField toNoteReaders, StatementField toTranscribers, StatementField toTypists, StatementField toScopists, StatementField toOther)
        {
            AbsenceSubstitute = toSubForAbsence ?? throw new ArgumentNullException(nameof(toSubForAbsence));
            HelpSubstitute = toSubForAssistance ?? throw new ArgumentNullException(nameof(toSubForAssistance));
            NoteReaders = toNoteReaders ?? throw new ArgumentNullException(nameof(toNoteReaders));
            Transcribers = toTranscribers ?? throw new ArgumentNullException(nameof(toTranscribers));
            Typists = toTypists ?? throw new ArgumentNullException(nameof(toTypists));
            Scopists = toScopists ?? throw new ArgumentNullException(nameof(toScopists));
            Other = toOther ?? throw new ArgumentNullException(nameof(toOther));
        }
    }
}
