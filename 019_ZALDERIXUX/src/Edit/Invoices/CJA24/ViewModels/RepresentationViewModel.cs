/*
 * Presents the representation section of a CJA24 invoice as four editable properties, each backed
 * by a PropertyFacade. The constructor creates the facades and registers them with TrackChanges.
 * Load then binds each facade to the matching member of a CJA24Representation. The three enum
 * members pass through their shared two-way converters, and the offenses text is bound as is.
 */
using System;
using System.Reactive.Linq;
using ZALDERIX.Domain.Models.Invoice;
using ZALDERIX.UX.Edit.Invoices.CJA24.FacadeConverters;
using ZALDERIX.UX.FacadeConverters;
using ZALDERIX.UX.Validation;

namespace ZALDERIX.UX.Edit.Invoices.CJA24.ViewModels
{
    public sealed class RepresentationViewModel : UXViewModel, ITracksChanges
    {
        /// <summary>
        /// Backing facades for the public properties. The properties store nothing themselves, so
        /// every get and set goes through these.
        /// </summary>
        private readonly PropertyFacade<string> _offensesCharged;
        private readonly PropertyFacade<RepresentationType> _representationType;
        private readonly PropertyFacade<PaymentCategory> _paymentCategory;
        private readonly PropertyFacade<TypePersonRepresented> _typePersonRepresented;

        public string OffensesCharged
        {
            get { return _offensesCharged.Value; }
            set { _offensesCharged.Value = value; }
        }

        public RepresentationType RepresentationType
        {
            get { return _representationType.Value; }
            set { _representationType.Value = value; }
        }

        public PaymentCategory PaymentCategory
        {
            get { return _paymentCategory.Value; }
            set { _paymentCategory.Value = value; }
        }

        public TypePersonRepresented TypePersonRepresented
        {
            get { return _typePersonRepresented.Value; }
            set { _typePersonRepresented.Value = value; }
        }

        /// <summary>
        /// The property initializer runs before the constructor body, so the tracker already exists
        /// when TrackChanges(this) is called.
        /// </summary>
        public ChangeTracker ChangeTracker { get; } = new ChangeTracker();


        public RepresentationViewModel()
        {
            // Each PropFacade names the property it backs with an expression. The fields are
            // readonly, so this constructor is the only place they are assigned.
            _offensesCharged = this.PropFacade(vm => vm.OffensesCharged)
                .TrackChanges(this);
            _representationType = this.PropFacade(vm => vm.RepresentationType)
                .TrackChanges(this);
            _paymentCategory = this.PropFacade(vm => vm.PaymentCategory)
                .TrackChanges(this);
            _typePersonRepresented = this.PropFacade(vm => vm.TypePersonRepresented)
                .TrackChanges(this);
        }

        public void Load(CJA24Representation representation)
        {
            // Null is rejected before any facade is bound, so this failure leaves no binding half
            // made.
            if (representation is null)
            {
                throw new ArgumentNullException(nameof(representation));
            }

            // The text is a string on both sides, so no converter is needed.
            representation.OffensesCharged
                .ToProperty(this, _offensesCharged);

            // Converts between CJA24RepresentationType and RepresentationType.
            representation.RepresentationType
                .ConvertTwoWay(RepresentationTypeFacadeConverter.Default)
                .ToProperty(this, _representationType);

            // Converts between CJA24PaymentCategory and PaymentCategory.
            representation.PaymentCategory
                .ConvertTwoWay(PaymentCategoryFacadeConverter.Default)
                .ToProperty(this, _paymentCategory);

            // Converts between CJA24TypePersonRepresented and TypePersonRepresented.
            representation.TypePersonRepresented
                .ConvertTwoWay(TypePersonRepresentedFacadeConverter.Default)
                .ToProperty(this, _typePersonRepresented);
        }
    }
}
