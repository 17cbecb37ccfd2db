/*
 * The CJA24 voucher's docket numbers: magistrate, district court, court of appeals and other.
 */
using System;
using ZALDERIX.Domain.Models.Invoice;

namespace ZALDERIX.UX.Edit.Invoices.CJA24.ViewModels
{
    /// <summary>
    /// Four free-text docket numbers, each bound straight to a model string with no converter and
    /// each registered with this view model's ChangeTracker.
    /// </summary>
    public sealed class DocketReferenceViewModel : UXViewModel, ITracksChanges
    {
        private readonly PropertyFacade<string> _magistrate;
        private readonly PropertyFacade<string> _district;
        private readonly PropertyFacade<string> _appeals;
        private readonly PropertyFacade<string> _other;

        public string Magistrate
        {
            get => _magistrate.Value;
            set => _magistrate.Value = value;
        }

        public string District
        {
            get => _district.Value;
            set => _district.Value = value;
        }

        public string Appeals
        {
            get => _appeals.Value;
            set => _appeals.Value = value;
        }

        public string Other
        {
            get => _other.Value;
            set => _other.Value = value;
        }

        /// <summary>
        /// Owned by this view model; an owner joins it through TrackViewModelChanges.
        /// </summary>
        public ChangeTracker ChangeTracker { get; } = new ChangeTracker();

        /// <summary>
        /// The facades are created here unattached, so the four strings read null until Load
        /// attaches sources.
        /// </summary>
        public DocketReferenceViewModel()
        {
            _magistrate = this.PropFacade(vm => vm.Magistrate).TrackChanges(this);
            _district = this.PropFacade(vm => vm.District).TrackChanges(this);
            _appeals = this.PropFacade(vm => vm.Appeals).TrackChanges(this);
            _other = this.PropFacade(vm => vm.Other).TrackChanges(this);
        }

        /// <summary>
        /// Every Load replaces all four sources, and the first value each new source sends becomes
        /// that field's original value, so changes are measured against the loaded voucher.
        /// </summary>
        public void Load(CJA24DocketReference docketReference)
        {
            if (docketReference == null) throw new ArgumentNullException(nameof(docketReference));
            docketReference.Magistrate.ToProperty(this, _magistrate);
            docketReference.District.ToProperty(this, _district);
            docketReference.Appeals.ToProperty(this, _appeals);
            docketReference.Other.ToProperty(this, _other);
        }
    }
}
