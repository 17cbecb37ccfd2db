/*
 * The CJA24 voucher's apportionment: the percentage of the original's cost that this voucher
 * claims, and with whom the cost is apportioned. The model keeps the fraction; the editor shows
 * the percentage.
 */
using System;
using ZALDERIX.Domain.Models.Invoice;
using ZALDERIX.UX.Edit.Invoices.Common.FacadeConverters;
using ZALDERIX.UX.FacadeConverters;

namespace ZALDERIX.UX.Edit.Invoices.CJA24.ViewModels
{
    public sealed class ApportionmentAuthorizationViewModel : UXViewModel, ITracksChanges
    {
        /// <summary>
        /// The two facades hold the editable values, and the public properties only read and write
        /// through them.
        /// </summary>
        private readonly PropertyFacade<decimal> _apportionment;
        private readonly PropertyFacade<string> _apportionmentRecipient;

        public decimal Apportionment
        {
            get => _apportionment.Value;
            set => _apportionment.Value = value;
        }

        public string ApportionmentRecipient
        {
            get => _apportionmentRecipient.Value;
            set => _apportionmentRecipient.Value = value;
        }

        public ChangeTracker ChangeTracker { get; } = new ChangeTracker();

        public ApportionmentAuthorizationViewModel()
        {
            // Each facade is marked with TrackChanges against this view model, so both fields take
            // part in its change tracking.
            _apportionment = this.PropFacade(vm => vm.Apportionment).TrackChanges(this);
            _apportionmentRecipient = this.PropFacade(vm => vm.ApportionmentRecipient).TrackChanges(this);
        }

        public void Load(CJA24ApportionmentAuthorization authorization)
        {
            // A null authorization throws before either facade is bound.
            if (authorization == null) throw new ArgumentNullException(nameof(authorization));
            // ConvertTwoWay puts the percentage converter between the model's fraction and the
            // facade, so edits flow back to the model; a fraction of 0.25 appears as 25.
            authorization.Apportionment
                .ConvertTwoWay(DecimalPercentageFacadeConverter.Default)
                .ToProperty(this, _apportionment);
            // The recipient is bound directly, without any conversion.
            authorization.ApportionmentRecipient.ToProperty(this, _apportionmentRecipient);
        }
    }
}
