/*
 * Builds the information page of a CJA24 invoice from eight child view models, a
 * proceeding-description string facade and a description view model. The constructor creates every
 * child and registers it with TrackViewModelChanges(this), so this object's ChangeTracker covers
 * them. Load then hands each child its own part of the header and CJA24Info models.
 */
using System;
using ZALDERIX.Data;
using ZALDERIX.Domain.Models.Invoice;
using ZALDERIX.UX.Edit.Invoices.Common.ViewModels;

namespace ZALDERIX.UX.Edit.Invoices.CJA24.ViewModels
{
    public sealed class InformationViewModel : UXViewModel, ITracksChanges
    {
        readonly PropertyFacade<string> _proceedingDescription;

        public HeaderViewModel Header { get; }

        public ClientInfoViewModel ClientInfo { get; }

        public CaseKindViewModel CaseKind { get; }

        public AppealInfoViewModel AppealInfo { get; }

        public DocketReferenceViewModel DocketReference { get; }

        public RepresentationViewModel Representation { get; }

        public CaseInfoViewModel CaseInfo { get; }

        public InfoAuthorizationViewModel Authorization { get; }

        public string ProceedingDescription
        {
            get => _proceedingDescription.Value;
            set => _proceedingDescription.Value = value;
        }

        public DescriptionViewModel Description { get; }

        public ChangeTracker ChangeTracker { get; } = new ChangeTracker();

        public InformationViewModel(DataContextBuilder dataContextBuilder)
        {
            // The builder goes to ClientInfo and is captured by the Description lambda below, so a
            // null is rejected here rather than wherever those use it.
            if (dataContextBuilder == null) throw new ArgumentNullException(nameof(dataContextBuilder));
            Header = new HeaderViewModel().TrackViewModelChanges(this);
            ClientInfo = new ClientInfoViewModel(dataContextBuilder).TrackViewModelChanges(this);
            CaseKind = new CaseKindViewModel().TrackViewModelChanges(this);
            AppealInfo = new AppealInfoViewModel().TrackViewModelChanges(this);
            DocketReference = new DocketReferenceViewModel().TrackViewModelChanges(this);
            Representation = new RepresentationViewModel().TrackViewModelChanges(this);
            CaseInfo = new CaseInfoViewModel().TrackViewModelChanges(this);
            Authorization = new InfoAuthorizationViewModel().TrackViewModelChanges(this);
            _proceedingDescription = this.PropFacade(vm => vm.ProceedingDescription).TrackChanges(this);

            // Each time this lambda runs, it opens a fresh data context, reads the description
            // value from the roaming CJA24 voucher options, and disposes the context on return.
            // When it runs is up to DescriptionViewModel.
            Description = new DescriptionViewModel(() =>
            {
                using var dataContext = dataContextBuilder.GetInstance();
                return dataContext.RoamingContext.CJA24VoucherOptions.Read().Description.Value;
            }).TrackViewModelChanges(this);
        }

        public void Load(Header header, CJA24Info info)
        {
            if (header == null) throw new ArgumentNullException(nameof(header));
            if (info == null) throw new ArgumentNullException(nameof(info));
            // Header needs the duty district code from info as well as the header model itself.
            Header.Load(header, info.DutyDistrictCode);
            ClientInfo.Load(info.ClientInfo);
            CaseKind.Load(info.CaseKind);
            AppealInfo.Load(info.AppealInfo);
            DocketReference.Load(info.DocketReference);
            Representation.Load(info.Representation);
            // CaseInfo comes from inside Representation, not from info directly. Only header and
            // info are null-checked, not their nested parts.
            CaseInfo.Load(info.Representation.CaseInfo);
            Authorization.Load(info.Authorization);
            info.ProceedingDescription.ToProperty(this, _proceedingDescription);
            Description.Load(info.TranscriptDescription);
        }
    }
}
