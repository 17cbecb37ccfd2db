/*
 * Edits the free-text description of an invoice, bound through Load to a two-way subject so edits
 * reach the source, tracked for changes. Its command appends a caller-supplied default text.
 */
using System.Reactive;
using System;
using System.Reactive.Subjects;

using ReactiveUI;

namespace ZALDERIX.UX.Edit.Invoices.Common.ViewModels
{
    public sealed class DescriptionViewModel : UXViewModel, ITracksChanges
    {
        // Backing properties
        private readonly PropertyFacade<string> _description;
        private readonly Func<string> _getDefaultDescription;

        #region Properties
        public ChangeTracker ChangeTracker { get; } = new ChangeTracker();
        public string Description
        {
            get => _description.Value;
            set => _description.Value = value;
        }

        public ReactiveCommand<Unit, string> InsertDefaultDescriptionCommand { get; }
        #endregion

        /// <summary>
        /// The default-text function is required and called on every execution of the command, so
        /// it can return different text each time.
        /// </summary>
        public DescriptionViewModel(Func<string> getDefaultDescription) : base(null)
        {
            _description = this.PropFacade(vm => vm.Description).TrackChanges(this);

            _getDefaultDescription = getDefaultDescription ?? throw new ArgumentNullException(nameof(getDefaultDescription));
            // Appends instead of replacing: "Rush " plus a default of "Standard" gives "Rush
            // Standard", and a null description gives just "Standard". The command's result is the
            // new text.
            InsertDefaultDescriptionCommand = ReactiveCommand.Create(() => Description = Description + _getDefaultDescription());
        }

        public void Load(ISubject<string> description)
        {
            if (description == null)
                throw new ArgumentNullException(nameof(description));

            // The subject both feeds the facade and receives the user's edits.
            description.ToProperty(this, _description);
        }
    }
}
