/*
 * Wraps a single case kind value in an editable PropertyFacade that is set up with
 * TrackChanges(this).
 */
using ZALDERIX.Domain.Models.Invoice;
using ZALDERIX.UX.Common.ViewModels;
using ZALDERIX.UX.Edit.Invoices.Common.FacadeConverters;
using ZALDERIX.UX.FacadeConverters;

namespace ZALDERIX.UX.Edit.Invoices.Common.ViewModels {
    public sealed class CaseKindViewModel : UXViewModel, ITracksChanges {
        readonly PropertyFacade<CaseKind> _value;
        public CaseKind Value {
            get => _value.Value;
            set => _value.Value = value;
        }

        public ChangeTracker ChangeTracker { get; } = new ChangeTracker();

        public CaseKindViewModel() {
            _value = this.PropFacade(vm => vm.Value).TrackChanges(this);
        }

        /// <summary>
        /// ConvertTwoWay with CaseKindFacadeConverter.Default sits between the subject and the
        /// facade, so values pass through the converter in both directions; the parameter names the
        /// domain case kind type explicitly.
        /// </summary>
        public void Load(System.Reactive.Subjects.ISubject<Domain.Models.Invoice.CaseKind> caseKind) {
            caseKind.ConvertTwoWay(CaseKindFacadeConverter.Default).ToProperty(this, _value);
        }
    }
}
