/*
 * The CJA24 voucher's case title (plaintiff v. defendant) and the person represented.
 */
using System;
using ZALDERIX.Domain.Models.Invoice;

namespace ZALDERIX.UX.Edit.Invoices.CJA24.ViewModels
{
    /// <summary>
    /// Holds the case title's two parties and the person represented as editable strings, each
    /// registered with this view model's ChangeTracker when the view model is constructed.
    /// </summary>
    public sealed class CaseInfoViewModel : UXViewModel, ITracksChanges
    {
        private readonly PropertyFacade<string> _plaintiff;
        private readonly PropertyFacade<string> _defendant;
        private readonly PropertyFacade<string> _personRepresented;

        public string Plaintiff
        {
            get => _plaintiff.Value;
            set => _plaintiff.Value = value;
        }

        public string Defendant
        {
            get => _defendant.Value;
            set => _defendant.Value = value;
        }

        public string PersonRepresented
        {
            get => _personRepresented.Value;
            set => _personRepresented.Value = value;
        }

        /// <summary>
        /// A parent view model can add this tracker to its own through TrackViewModelChanges.
        /// </summary>
        public ChangeTracker ChangeTracker { get; } = new ChangeTracker();

        public CaseInfoViewModel()
        {
            _plaintiff = this.PropFacade(vm => vm.Plaintiff).TrackChanges(this);
            _defendant = this.PropFacade(vm => vm.Defendant).TrackChanges(this);
            _personRepresented = this.PropFacade(vm => vm.PersonRepresented).TrackChanges(this);
        }

        /// <summary>
        /// Plaintiff and defendant come from the nested CaseTitle. A later Load replaces all three
        /// sources, and the first value each new source sends becomes that field's original value.
        /// </summary>
        public void Load(CJA24CaseInfo caseInfo)
        {
            if (caseInfo == null) throw new ArgumentNullException(nameof(caseInfo));
            caseInfo.CaseTitle.Plaintiff.ToProperty(this, _plaintiff);
            caseInfo.CaseTitle.Defendant.ToProperty(this, _defendant);
            caseInfo.PersonRepresented.ToProperty(this, _personRepresented);
        }
    }
}
