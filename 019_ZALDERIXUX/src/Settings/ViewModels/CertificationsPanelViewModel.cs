/*
 * Manages the list of realtime certifications for a settings panel. Load replaces the list with
 * items built from the stored CertificationCollection. Save builds a fresh collection from each
 * item's GetValue and writes it to the same store. A separate NewCertification item, flagged
 * IsNew, is the entry being filled in; adding it moves it into the list and creates a new blank
 * one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using DynamicData.Binding;
using ReactiveUI;
using ZALDERIX.Data.PersistenceStores;
using ZALDERIX.Domain.Models.Settings;


namespace ZALDERIX.UX.Settings.ViewModels;


public class CertificationsPanelViewModel : SettingsPanelViewModel
{
    public CertificationsPanelViewModel(IPersistenceStore<CertificationCollection> certificationCollectionPersistenceStore) : base(title: "Realtime Certifications")
    {
        _ = certificationCollectionPersistenceStore ?? throw new ArgumentNullException(nameof(certificationCollectionPersistenceStore));
        _certificationCollectionPersistenceStore = certificationCollectionPersistenceStore;

        Certifications = [];
        // ImmediateScheduler makes HasCertifications update synchronously with Count, so removing
        // the last item sets it to false within the same call.
        _ = this.WhenAnyValue(vm => vm.Certifications.Count).Select(count => count != 0).ToProperty(this, vm => vm.HasCertifications, out _hasCertifications, scheduler: System.Reactive.Concurrency.ImmediateScheduler.Instance);

        InitializeNewCertification();
    }

    private readonly ReactiveUI.ObservableAsPropertyHelper<bool> _hasCertifications;
    public ObservableCollectionExtended<CertificationItem> Certifications { get; }
    public bool HasCertifications => _hasCertifications.Value;

    private CertificationItem _newCertification;
    public CertificationItem NewCertification
    {
        get => _newCertification;
        private set => this.RaiseAndSetIfChanged(ref _newCertification, value);
    }


    public void RemoveCertification(CertificationItem item) => Certifications.Remove(item);

    /// <summary>
    /// IsNew is cleared before the item joins the list. NewCertification is then replaced, so the
    /// added item is no longer the editing placeholder.
    /// </summary>
    public void AddCertification(CertificationItem item)
    {
        item.IsNew = false;
        Certifications.Add(item);
        InitializeNewCertification();
    }
    private void InitializeNewCertification() => NewCertification = new CertificationItem(this) { IsNew = true };


    private readonly IPersistenceStore<CertificationCollection> _certificationCollectionPersistenceStore;

    private CertificationCollection Model { get; set; }
    public override void Load()
    {
        Model = _certificationCollectionPersistenceStore.Read();

        IEnumerable<CertificationItem> certifications = Model.Certifications.Select(c => new CertificationItem(this, c));
        // Clear followed by AddRange discards the current items, so reloading drops edits made
        // since the last Save.
        Certifications.Clear();
        Certifications.AddRange(certifications);
    }

    public override void Save()
    {
        // Save does not use Model, so it works even if Load never ran; an empty list writes a
        // collection with no certifications.
        CertificationCollection model = new(Certifications.Select(i => i.GetValue()));
        _certificationCollectionPersistenceStore.Write(model);
    }
}
