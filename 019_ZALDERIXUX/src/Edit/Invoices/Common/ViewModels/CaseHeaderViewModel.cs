/*
 * Holds the case header fields shared by invoice editors: case number, plaintiff and defendant,
 * each an editable PropertyFacade set up with TrackChanges(this) when the base constructor runs.
 * The abstract base binds these fields only through a protected Load that takes a case-number
 * observable and a plaintiff/defendant title. Each sealed subclass offers a public Load that
 * unpacks its own header type and forwards to the base. The in-re variant adds two more facades,
 * created after the shared ones because the base constructor runs first, and binds them after the
 * shared fields.
 */
using System;
using System.Reactive;
using ZALDERIX.Domain.Models;
using ZALDERIX.UX.Common.ViewModels;

namespace ZALDERIX.UX.Edit.Invoices.Common.ViewModels {
    public abstract class CaseHeaderViewModel<TCaseHeader> : UXViewModel, ITracksChanges where TCaseHeader : ICaseHeader {

        readonly PropertyFacade<string> _caseNumber;
        readonly PropertyFacade<string> _plaintiff;
        readonly PropertyFacade<string> _defendant;

        public string CaseNumber {
            get => _caseNumber.Value;
            set => _caseNumber.Value = value;
        }

        public string Plaintiff {
            get => _plaintiff.Value;
            set => _plaintiff.Value = value;
        }

        public string Defendant {
            get => _defendant.Value;
            set => _defendant.Value = value;
        }

        public ChangeTracker ChangeTracker { get; } = new ChangeTracker();

        public CaseHeaderViewModel() {
            _caseNumber = this.PropFacade(vm => vm.CaseNumber).TrackChanges(this);
            _plaintiff = this.PropFacade(vm => vm.Plaintiff).TrackChanges(this);
            _defendant = this.PropFacade(vm => vm.Defendant).TrackChanges(this);
        }

        /// <summary>
        /// Binds the three shared facades with ToProperty, after checking both arguments for null
        /// so that nothing is bound when either is missing.
        /// </summary>
        protected void Load(System.Reactive.IValueObservable<string> caseNumber, PlaintiffDefendantCaseTitle title) {
            if(caseNumber is null) throw new ArgumentNullException(nameof(caseNumber));
            if(title is null) throw new ArgumentNullException(nameof(title));

            caseNumber.ToProperty(this, _caseNumber);
            title.Plaintiff.ToProperty(this, _plaintiff);
            title.Defendant.ToProperty(this, _defendant);
        }
    }

    public sealed class PlaintiffDefendantCaseHeaderViewModel : CaseHeaderViewModel<PlaintiffDefendantCaseHeader> {
        public void Load(PlaintiffDefendantCaseHeader caseHeader) {
            if(caseHeader is null) throw new ArgumentNullException(nameof(caseHeader));

            // Forwards the header's case number and title to the shared base binding.
            Load(caseHeader.CaseNumber, caseHeader.Title);
        }
    }

    public sealed class InReCaseHeaderViewModel : CaseHeaderViewModel<InReCaseHeader> {

        readonly PropertyFacade<bool> _isInRe;
        public bool IsInRe {
            get => _isInRe.Value;
            set => _isInRe.Value = value;
        }

        readonly PropertyFacade<string> _inReDescription;
        public string InReDescription {
            get => _inReDescription.Value;
            set => _inReDescription.Value = value;
        }

        public InReCaseHeaderViewModel() {
            _isInRe = this.PropFacade(vm => vm.IsInRe).TrackChanges(this);
            _inReDescription = this.PropFacade(vm => vm.InReDescription).TrackChanges(this);
        }

        public void Load(InReCaseHeader caseHeader) {
            if(caseHeader is null) throw new ArgumentNullException(nameof(caseHeader));

            // Takes the shared fields from the header's plaintiff/defendant title, then binds
            // IsInRe and the description, which comes from the separate in-re title object.
            Load(caseHeader.CaseNumber, caseHeader.PlaintiffDefendantCaseTitle);
            caseHeader.IsInRe.ToProperty(this, _isInRe);
            caseHeader.InReCaseTitle.InReDescription.ToProperty(this, _inReDescription);
        }
    }
}
