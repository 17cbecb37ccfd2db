/*
 * Edits the general SF1034 voucher settings: address kind, case kind and transcript description,
 * each held in a property facade. Load binds the facades to the observables of a voucher options
 * object. Every change of AddressKind is also forwarded to the shared contact preview manager.
 */
using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using ReactiveUI;
using ZALDERIX.Domain.Models.Invoice;
using ZALDERIX.Domain.Models.Settings.Invoices;

namespace ZALDERIX.UX.Settings.ViewModels.SF1034VoucherPanel
{
    public class GeneralViewModel : UXViewModel
    {
        private readonly PropertyFacade<AddressKind> _addressKind;
        private readonly PropertyFacade<CaseKind> _caseKind;
        private readonly PropertyFacade<string> _transcriptDescription;

        public AddressKind AddressKind
        {
            get => _addressKind.Value;
            set => _addressKind.Value = value;
        }

        public CaseKind CaseKind
        {
            get => _caseKind.Value;
            set => _caseKind.Value = value;
        }

        public string TranscriptDescription
        {
            get => _transcriptDescription.Value;
            set => _transcriptDescription.Value = value;
        }

        public ContactPreviewManager ContactPreviewManager { get; }

        public GeneralViewModel(
            ContactPreviewManager contactPreviewManager) : base()
        {
            ContactPreviewManager = contactPreviewManager ??
                                    throw new ArgumentNullException(nameof(contactPreviewManager));

            _addressKind = this.PropFacade<AddressKind, GeneralViewModel>(vm => vm.AddressKind);
            _caseKind = this.PropFacade<CaseKind, GeneralViewModel>(vm => vm.CaseKind);
            _transcriptDescription = this.PropFacade<string, GeneralViewModel>(vm => vm.TranscriptDescription);

            // WhenAnyValue also emits the current value on subscription, so the preview manager
            // receives the starting address kind here, along with each later one, including those
            // that arrive through Load.
            this.WhenAnyValue(vm => vm.AddressKind).Subscribe(kind => { ContactPreviewManager.AddressKind = kind; });
        }

        public void Load(SF1034VoucherOptions options)
        {
            if (options is null)
            {
                throw new ArgumentNullException(nameof(options));
            }

            // A null options object throws before any binding is made; otherwise each of the three
            // option observables is bound to its facade.
            options.AddressKind.ToProperty(this, _addressKind);
            options.CaseKind.ToProperty(this, _caseKind);
            options.Description.ToProperty(this, _transcriptDescription);
        }
    }
}
