/*
 * Holds eight yes/no flags of a CJA24 invoice's information authorization for editing, each stored
 * in a PropertyFacade<bool> that the matching public property reads and writes. The constructor
 * builds every facade and passes it through TrackChanges(this), tying it to this object, which
 * implements ITracksChanges. Load then binds each facade to the matching field of a
 * CJA24InfoAuthorization. The facades are built during construction, so they always exist before
 * Load binds them.
 */
using System;
using ZALDERIX.Domain.Models.Invoice;

namespace ZALDERIX.UX.Edit.Invoices.CJA24.ViewModels
{
    public sealed class InfoAuthorizationViewModel : UXViewModel, ITracksChanges
    {
        /// <summary>
        /// These facades are readonly. They are created once in the constructor, and Load binds
        /// model values into them instead of replacing them.
        /// </summary>
        readonly PropertyFacade<bool> _prosecutionOpeningStatements;
        readonly PropertyFacade<bool> _defendantOpeningStatements;
        readonly PropertyFacade<bool> _prosecutionArgument;
        readonly PropertyFacade<bool> _defendantArgument;
        readonly PropertyFacade<bool> _prosecutionRebuttal;
        readonly PropertyFacade<bool> _voirDire;
        readonly PropertyFacade<bool> _juryInstructions;
        readonly PropertyFacade<bool> _commercialDuplication;

        public bool ProsecutionOpeningStatements
        {
            get => _prosecutionOpeningStatements.Value;
            set => _prosecutionOpeningStatements.Value = value;
        }

        public bool DefendantOpeningStatements
        {
            get => _defendantOpeningStatements.Value;
            set => _defendantOpeningStatements.Value = value;
        }

        public bool ProsecutionArgument
        {
            get => _prosecutionArgument.Value;
            set => _prosecutionArgument.Value = value;
        }

        public bool DefendantArgument
        {
            get => _defendantArgument.Value;
            set => _defendantArgument.Value = value;
        }

        public bool ProsecutionRebuttal
        {
            get => _prosecutionRebuttal.Value;
            set => _prosecutionRebuttal.Value = value;
        }

        public bool VoirDire
        {
            get => _voirDire.Value;
            set => _voirDire.Value = value;
        }

        public bool JuryInstructions
        {
            get => _juryInstructions.Value;
            set => _juryInstructions.Value = value;
        }

        public bool CommercialDuplication
        {
            get => _commercialDuplication.Value;
            set => _commercialDuplication.Value = value;
        }

        /// <summary>
        /// This is the tracker for this view model alone. InformationViewModel wraps its instance
        /// with TrackViewModelChanges, so these flags also count toward the enclosing page's
        /// tracking.
        /// </summary>
        public ChangeTracker ChangeTracker { get; } = new ChangeTracker();

        public InfoAuthorizationViewModel()
        {
            // Each lambda names the property that its facade backs, so every property and its
            // facade must stay paired when flags are added or renamed.
            _prosecutionOpeningStatements = this.PropFacade(vm => vm.ProsecutionOpeningStatements)
                                                .TrackChanges(this);
            _defendantOpeningStatements = this.PropFacade(vm => vm.DefendantOpeningStatements)
                                                .TrackChanges(this);
            _prosecutionArgument = this.PropFacade(vm => vm.ProsecutionArgument)
                                                .TrackChanges(this);
            _defendantArgument = this.PropFacade(vm => vm.DefendantArgument)
                                                .TrackChanges(this);
            _prosecutionRebuttal = this.PropFacade(vm => vm.ProsecutionRebuttal)
                                                .TrackChanges(this);
            _voirDire = this.PropFacade(vm => vm.VoirDire)
                                                .TrackChanges(this);
            _juryInstructions = this.PropFacade(vm => vm.JuryInstructions)
                                                .TrackChanges(this);
            _commercialDuplication = this.PropFacade(vm => vm.CommercialDuplication)
                                                .TrackChanges(this);
        }

        public void Load(CJA24InfoAuthorization infoAuthorization)
        {
            // A null model throws before any facade is touched, so whatever bindings existed
            // before the call are left as they were.
            if (infoAuthorization == null) throw new ArgumentNullException(nameof(infoAuthorization));
            // The domain names differ from this view model's names. The Defense* fields feed the
            // Defendant* properties, and CommercialDuplicationWillImpedeDelivery feeds
            // CommercialDuplication, so a search by name alone will miss these pairs.
            infoAuthorization.ProsecutionOpeningStatement.ToProperty(this, _prosecutionOpeningStatements);
            infoAuthorization.DefenseOpeningStatement.ToProperty(this, _defendantOpeningStatements);
            infoAuthorization.ProsecutionArgument.ToProperty(this, _prosecutionArgument);
            infoAuthorization.DefenseArgument.ToProperty(this, _defendantArgument);
            infoAuthorization.ProsecutionRebuttal.ToProperty(this, _prosecutionRebuttal);
            infoAuthorization.VoirDire.ToProperty(this, _voirDire);
            infoAuthorization.JuryInstructions.ToProperty(this, _juryInstructions);
            infoAuthorization.CommercialDuplicationWillImpedeDelivery.ToProperty(this, _commercialDuplication);
        }
    }
}
