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

        public ExpensesCompensationViewModel(StatementField absenceSubstitute, StatementField helpSubstitute, StatementField noteReaders, StatementField transcribers, StatementField typists, StatementField scopists, StatementField other)
        {
            AbsenceSubstitute = absenceSubstitute ?? throw new ArgumentNullException(nameof(absenceSubstitute));
            HelpSubstitute = helpSubstitute ?? throw new ArgumentNullException(nameof(helpSubstitute));
            NoteReaders = noteReaders ?? throw new ArgumentNullException(nameof(noteReaders));
            Transcribers = transcribers ?? throw new ArgumentNullException(nameof(transcribers));
            Typists = typists ?? throw new ArgumentNullException(nameof(typists));
            Scopists = scopists ?? throw new ArgumentNullException(nameof(scopists));
            Other = other ?? throw new ArgumentNullException(nameof(other));
        }
    }
}
