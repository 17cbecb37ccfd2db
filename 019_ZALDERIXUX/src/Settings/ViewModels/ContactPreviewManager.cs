/*
 * Holds a personal and a business contact preview and exposes whichever one matches the current
 * AddressKind as SelectedPreview.
 */
using System;
using ReactiveUI;
using ZALDERIX.Domain.Models.Settings.Invoices;


namespace ZALDERIX.UX.Settings.ViewModels;


public sealed class ContactPreviewManager : UXViewModel
{
    public ContactPreviewManager(ContactPreviewViewModel personalPreview, ContactPreviewViewModel businessPreview)
    {
        Personal = personalPreview ?? throw new ArgumentNullException(nameof(personalPreview));
        Business = businessPreview ?? throw new ArgumentNullException(nameof(businessPreview));

        // The subscription fires at once with the current AddressKind, so SelectedPreview is set
        // during construction. Any value other than Personal or Business throws from inside the
        // subscription.
        this.WhenAnyValue(vm => vm.AddressKind).Subscribe(kind => SelectedPreview = kind switch
        {
            AddressKind.Personal => Personal,
            AddressKind.Business => Business,
            _ => throw new NotImplementedException("Enum case not implemented.")
        });
    }

    public ContactPreviewViewModel Personal { get; }
    public ContactPreviewViewModel Business { get; }

    private ContactPreviewViewModel _selectedPreview;
    public ContactPreviewViewModel SelectedPreview { get => _selectedPreview; set => this.RaiseAndSetIfChanged(ref _selectedPreview, value); }

    private AddressKind _addressKind;
    public AddressKind AddressKind { get => _addressKind; set => this.RaiseAndSetIfChanged(ref _addressKind, value); }
}
