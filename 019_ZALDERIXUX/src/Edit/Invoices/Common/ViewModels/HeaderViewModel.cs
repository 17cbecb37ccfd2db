/*
 * Edits the header fields of an invoice: entry, order and delivery dates, invoice number, and an
 * optional duty district code. The dates and number are bound in Load to the Header's observables,
 * and all five facades are change-tracked. The duty district code is bound only when Load receives
 * an observable for it; HasDutyDistrictCode records whether one was supplied. The code is changed
 * through a selector dialog owned by this model: when the dialog closes with a response, the
 * selected district's code is written back, and each code emitted by the source is pushed into the
 * selector so it shows the current choice.
 */
using System;

using DynamicData.Kernel;

using ReactiveUI;

using ZALDERIX.Data;
using ZALDERIX.Domain;
using ZALDERIX.Domain.Models.Invoice;
using ZALDERIX.UX.Components.FederalDutyDistrictSelector;

namespace ZALDERIX.UX.Edit.Invoices.Common.ViewModels
{
    public sealed class HeaderViewModel : UXViewModel, ITracksChanges
    {
        // Backing properties
        private readonly PropertyFacade<DateTime> _entryDate;
        private readonly PropertyFacade<int> _invoiceNumber;
        private readonly PropertyFacade<DateTime> _orderDate;
        private readonly PropertyFacade<string> _dutyDistrictCode;
        /// <summary>
        /// A plain field rather than a facade, because it records how Load was called and not part
        /// of the invoice data.
        /// </summary>
        private bool _hasDutyDistrictCode;
        private readonly PropertyFacade<DateTime?> _deliveryDate;

        #region Properties
        public ChangeTracker ChangeTracker { get; } = new ChangeTracker();
        public DateTime EntryDate
        {
            get => _entryDate.Value;
            set => _entryDate.Value = value;
        }
        public int InvoiceNumber
        {
            get => _invoiceNumber.Value;
            set => _invoiceNumber.Value = value;
        }
        public DateTime OrderDate
        {
            get => _orderDate.Value;
            set => _orderDate.Value = value;
        }
        public DateTime? DeliveryDate
        {
            get => _deliveryDate.Value;
            set => _deliveryDate.Value = value;
        }
        public DutyDistrictSelectorViewModel DutyDistrictSelectorViewModel { get; }
        public string DutyDistrictCode
        {
            get => _dutyDistrictCode.Value;
            // Private because the selector dialog is the only way to change the code.
            private set => _dutyDistrictCode.Value = value;
        }
        public bool HasDutyDistrictCode
        {
            get => _hasDutyDistrictCode;
            private set => this.RaiseAndSetIfChanged(ref _hasDutyDistrictCode, value);
        }
        #endregion

        public HeaderViewModel()
        {
            _entryDate = this.PropFacade(vm => vm.EntryDate).TrackChanges(this);
            _invoiceNumber = this.PropFacade(vm => vm.InvoiceNumber).TrackChanges(this);
            _orderDate = this.PropFacade(vm => vm.OrderDate).TrackChanges(this);
            _deliveryDate = this.PropFacade(vm => vm.DeliveryDate).TrackChanges(this);
            _dutyDistrictCode = this.PropFacade(vm => vm.DutyDistrictCode).TrackChanges(this);

            DutyDistrictSelectorViewModel = new DutyDistrictSelectorViewModel();
            // Runs whenever the selector view closes; IfHasValue skips closes without a response,
            // leaving the code unchanged.
            DutyDistrictSelectorViewModel.CloseViewBehavior.ViewClosed += response =>
            {
                DutyDistrictSelectorViewModel.DialogBoxBehavior.Response.IfHasValue(fdOpt =>
                {
                    // A response holding no district sets the code to null, which clears it.
                    DutyDistrictCode = fdOpt.AsNullable()?.Code;
                });
            };
        }

        public void Load(Header header, System.Reactive.IValueObservable<string> dutyDistrictCode)
        {
            if (header == null)
                throw new ArgumentNullException(nameof(header));

            header.EntryDate.ToProperty(this, _entryDate);
            header.InvoiceNumber.ToProperty(this, _invoiceNumber);
            header.OrderDate.ToProperty(this, _orderDate);
            header.DeliveryDate.ToProperty(this, _deliveryDate);

            // Set before binding so the view knows whether to offer the duty district at all; a
            // null observable leaves the facade unbound.
            HasDutyDistrictCode = dutyDistrictCode != null;
            if (dutyDistrictCode != null)
                dutyDistrictCode.ToProperty(this, _dutyDistrictCode);

            // Bind Selector
            dutyDistrictCode?.Subscribe(ddc =>
            {
                DutyDistrictSelectorViewModel.Select(ddc);
            });
        }
    }
}
