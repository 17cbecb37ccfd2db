/*
 * Holds the save and cancel commands that the client editor creates and passes in, so an action
 * bar can bind to them; both are required, and a null argument throws ArgumentNullException.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;

using ReactiveUI;

using ZALDERIX.Domain.Models;

namespace ZALDERIX.UX.Edit.Clients.ViewModels {
    public class ActionBarViewModel : UXViewModel<EditClientViewModel> {
        public ReactiveCommand<Unit, Unit> SaveCommand { get; }
        public ReactiveCommand<Unit, Unit> CancelCommand { get; }

        public ActionBarViewModel(EditClientViewModel parent, ReactiveCommand<Unit, Unit> saveCommand, ReactiveCommand<Unit, Unit> cancelCommand) : base(parent) {
            this.SaveCommand = saveCommand ?? throw new ArgumentNullException(nameof(saveCommand));
            this.CancelCommand = cancelCommand ?? throw new ArgumentNullException(nameof(cancelCommand));
        }
    }
}
