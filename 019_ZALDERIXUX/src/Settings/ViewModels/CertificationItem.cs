/*
 * Wraps one certification record so the settings list can show and edit it. The constructor
 * creates facades for Name and Date, builds the add and delete commands, then calls Load to bind
 * the record's fields into those facades, so edits reach the record. IsNew decides which command
 * can run, and the parent panel does the actual adding or removal.
 */
using System;
using System.Linq.Expressions;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using ReactiveUI;
using ZALDERIX.Domain.Models;
using ZALDERIX.Domain.Models.Settings;
using ZALDERIX.UX.FacadeConverters;

namespace ZALDERIX.UX.Settings.ViewModels
{
    public class CertificationItem : UXViewModel<CertificationsPanelViewModel>
    {
        private readonly PropertyFacade<string> _name;
        private readonly PropertyFacade<DateTime?> _date;
        /// <summary>
        /// Starts false, so a newly built item can run Delete but not Add until IsNew is set.
        /// </summary>
        private bool _isNew;

        public CertificationItem(CertificationsPanelViewModel parent) : this(parent, new Certification())
        {
        }

        public CertificationItem(CertificationsPanelViewModel parent, Certification certification) : base(parent)
        {
            _name = this.PropFacade<string, CertificationItem>(vm => vm.Name);
            _date = this.PropFacade<DateTime?, CertificationItem>(vm => vm.Date);

            // Delete and Add never run together: one takes IsNew negated as its can-execute
            // stream, the other takes IsNew.
            DeleteCommand = ReactiveCommand.Create(() => { Parent.RemoveCertification(this); },
                this.WhenAnyValue(vm => vm.IsNew).Select(isNew => !isNew));

            AddCommand = ReactiveCommand.Create(() => { Parent.AddCertification(this); }, this.WhenAnyValue(vm => vm.IsNew));

            // Load must come after the facades are created, because it binds the record into _name
            // and _date.
            Load(certification);
        }

        public string Name
        {
            get => _name.Value;
            set => _name.Value = value;
        }

        public DateTime? Date
        {
            get => _date.Value;
            set => _date.Value = value;
        }

        public bool IsNew
        {
            get => _isNew;
            set => this.RaiseAndSetIfChanged(ref _isNew, value);
        }

        public ReactiveCommand<Unit, Unit> DeleteCommand { get; }
        public ReactiveCommand<Unit, Unit> AddCommand { get; }

        private Certification Model { get; set; }

        private void Load(Certification certification)
        {
            Model = certification ?? throw new ArgumentNullException(nameof(certification));

            // The record stores the date as DateOnly? but the screen edits DateTime?, so the
            // two-way converter maps between them, with null staying null in both directions.
            certification.Name.ToProperty(this, _name);
            ((ISubject<DateOnly?>)certification.Date).ConvertTwoWay<DateOnly?, DateTime?>(
                m => (DateTime?)m,
                f => f.HasValue ? DateOnly.FromDateTime(f.Value) : (DateOnly?)null).ToProperty(this, _date);
        }

        /// <summary>
        /// Returns the same record instance that Load bound, so the caller sees edits already
        /// applied.
        /// </summary>
        public Certification GetValue() => Model;
    }
}
