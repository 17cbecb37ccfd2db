/*
 * The root object bound to the quarterly report template, bundling its five section view models.
 * The constructor rejects a null section, so the template can reach every section without null
 * checks. The sections are held by reference, as passed in.
 */
using System;

namespace ZALDERIX.ReportGen.Templates.QuarterlyReport.ViewModels
{
    public sealed class MasterViewModel : PrintViewModelBase
    {
        public InfoViewModel InfoViewModel { get; }
        public AttendanceViewModel AttendanceViewModel { get; }
        public ProceedingsViewModel ProceedingsViewModel { get; }
        public TranscriptsWithoutChargeViewModel TranscriptsWithoutChargeViewModel { get; }
        public BacklogViewModel BacklogViewModel { get; }

        public MasterViewModel(InfoViewModel infoViewModel, AttendanceViewModel attendanceViewModel,
            ProceedingsViewModel proceedingsViewModel, TranscriptsWithoutChargeViewModel transcriptsWithoutChargeViewModel,
            BacklogViewModel backlogViewModel)
        {
            this.InfoViewModel = infoViewModel ?? throw new ArgumentNullException(nameof(infoViewModel));
            this.AttendanceViewModel = attendanceViewModel ?? throw new ArgumentNullException(nameof(attendanceViewModel));
            this.ProceedingsViewModel = proceedingsViewModel ?? throw new ArgumentNullException(nameof(proceedingsViewModel));
            this.TranscriptsWithoutChargeViewModel = transcriptsWithoutChargeViewModel ?? throw new ArgumentNullException(nameof(transcriptsWithoutChargeViewModel));
            this.BacklogViewModel = backlogViewModel ?? throw new ArgumentNullException(nameof(backlogViewModel));
        }
    }
}
