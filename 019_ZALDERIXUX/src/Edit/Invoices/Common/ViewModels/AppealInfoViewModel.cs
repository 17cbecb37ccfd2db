/*
 * Exposes an appeal flag and an optional due date as editable properties, each backed by a
 * PropertyFacade created with TrackChanges(this) in the constructor. Load then binds both facades
 * through ToProperty to the IsAnAppeal and DueDate sources of an AppealInfo, so it has to be
 * called after construction.
 */
using DynamicData;
using System.Reactive.Disposables;
using ZALDERIX.UX.FacadeConverters;
using System;
using ZALDERIX.Domain.Models.Invoice;
using ZALDERIX.UX.Edit.Invoices.Common.FacadeConverters;

namespace ZALDERIX.UX.Edit.Invoices.Common.ViewModels {
    public sealed class AppealInfoViewModel : UXViewModel, ITracksChanges {
        readonly PropertyFacade<bool> _isAnAppeal;
        public bool IsAnAppeal {
            get => _isAnAppeal.Value;
            set => _isAnAppeal.Value = value;
        }

        readonly PropertyFacade<DateTime?> _dueDate;
        public DateTime? DueDate {
            get => _dueDate.Value;
            set => _dueDate.Value = value;
        }

        public ChangeTracker ChangeTracker { get; } = new ChangeTracker();

        public AppealInfoViewModel() : base(null) {
            _isAnAppeal = this.PropFacade(vm => vm.IsAnAppeal).TrackChanges(this);
            _dueDate = this.PropFacade(vm => vm.DueDate).TrackChanges(this);
        }

        public void Load(AppealInfo info) {
            // A null AppealInfo is rejected before either facade is bound, so a failed call binds
            // nothing.
            if(info is null) throw new ArgumentNullException(nameof(info));

            info.IsAnAppeal.ToProperty(this, _isAnAppeal);
            info.DueDate.ToProperty(this, _dueDate);
        }
    }
}
