/*
 * Edits the default options for CJA24 vouchers as a settings panel. Load reads a
 * CJA24VoucherOptions from the persistence store and keeps it as Model. It then passes the model's
 * address kind, case kind, signature date kind, signature, description and tax ID kind to the
 * matching property facades. Save writes Model back to the same store, so Load must run before
 * Save. Changes to AddressKind are forwarded to the shared ContactPreviewManager so the contact
 * preview follows the chosen address kind.
 */
using System;
using ReactiveUI;
using System.ComponentModel;
using ZALDERIX.Data.PersistenceStores;
using ZALDERIX.Domain.Models.Invoice;
using ZALDERIX.Domain.Models.Settings.Invoices;


namespace ZALDERIX.UX.Settings.ViewModels;


public class CJA24VoucherPanelViewModel : SettingsPanelViewModel
{
    public CJA24VoucherPanelViewModel(IPersistenceStore<CJA24VoucherOptions> cja24VoucherOptionsPersistenceStore, ContactPreviewManager contactPreviewManager) : base(title: "CJA24 Voucher Defaults")
    {
        // Both dependencies are checked here, so a null store or preview manager fails at
        // construction rather than on the first Load or Save.
        _ = cja24VoucherOptionsPersistenceStore ?? throw new ArgumentNullException(nameof(cja24VoucherOptionsPersistenceStore));
        ContactPreviewManager = contactPreviewManager ?? throw new ArgumentNullException(nameof(contactPreviewManager));
        _cja24VoucherOptionsPersistenceStore = cja24VoucherOptionsPersistenceStore;


        _addressKind = this.PropFacade(vm => vm.AddressKind);
        _caseKind = this.PropFacade(vm => vm.CaseKind);
        _signatureDateKind = this.PropFacade(vm => vm.SignatureDateKind);
        _signature = this.PropFacade(vm => vm.Signature);
        _transcriptDescription = this.PropFacade(vm => vm.TranscriptDescription);
        _taxIdKind = this.PropFacade(vm => vm.TaxIdKind);

        // WhenAnyValue also emits the current value on subscription, so the preview manager
        // receives AddressKind once during construction and again on every later change.
        this.WhenAnyValue(vm => vm.AddressKind).Subscribe((AddressKind kind) => ContactPreviewManager.AddressKind = kind);
    }

    private readonly PropertyFacade<AddressKind> _addressKind;
    public AddressKind AddressKind { get => _addressKind.Value; set => _addressKind.Value = value; }
    
    private readonly PropertyFacade<CJA24TaxIdKind> _taxIdKind;
    public CJA24TaxIdKind TaxIdKind { get => _taxIdKind.Value; set => _taxIdKind.Value = value; }

    private readonly PropertyFacade<CaseKind> _caseKind;
    public CaseKind CaseKind { get => _caseKind.Value; set => _caseKind.Value = value; }

    private readonly PropertyFacade<string> _signature;
    public string Signature { get => _signature.Value; set => _signature.Value = value; }

    private readonly PropertyFacade<SignatureDateKind> _signatureDateKind;
    public SignatureDateKind SignatureDateKind { get => _signatureDateKind.Value; set => _signatureDateKind.Value = value; }

    private readonly PropertyFacade<string> _transcriptDescription;
    public string TranscriptDescription { get => _transcriptDescription.Value; set => _transcriptDescription.Value = value; }

    public ContactPreviewManager ContactPreviewManager { get; }


    private readonly IPersistenceStore<CJA24VoucherOptions> _cja24VoucherOptionsPersistenceStore;

    /// <summary>
    /// Null until Load runs; Save checks it to detect the unloaded state.
    /// </summary>
    private CJA24VoucherOptions Model { get; set; }
    public override void Load()
    {
        Model = _cja24VoucherOptionsPersistenceStore.Read();

        // The model's Description feeds TranscriptDescription, and the two signature values come
        // from the nested SignatureOptions.
        Model.AddressKind.ToProperty(this, _addressKind);
        Model.CaseKind.ToProperty(this, _caseKind);
        Model.SignatureOptions.SignatureDateKind.ToProperty(this, _signatureDateKind);
        Model.SignatureOptions.Signature.ToProperty(this, _signature);
        Model.Description.ToProperty(this, _transcriptDescription);
        Model.TaxIdKind.ToProperty(this, _taxIdKind);
    }

    public override void Save()
    {
        if (Model is null)
        {
            throw new InvalidOperationException("Cannot save model because has not been loaded yet.");
        }

        // The same instance that Load read is written back; no new options object is built here.
        _cja24VoucherOptionsPersistenceStore.Write(Model);
    }
}
