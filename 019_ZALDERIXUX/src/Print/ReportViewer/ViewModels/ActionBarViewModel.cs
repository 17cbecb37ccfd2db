/*
 * Holds a close command plus an ordered, read-only list of actions for the report viewer; actions
 * are added to a SourceList and flow from there into the bound Actions collection.
 */
using System;
using System.Collections.ObjectModel;
using System.Reactive;
using System.Reactive.Linq;
using DynamicData;
using DynamicData.Binding;
using ReactiveUI;

namespace ZALDERIX.UX.Print.ReportViewer.ViewModels
{
    public sealed class ActionBarViewModel : UXViewModel
    {
        private readonly ReadOnlyObservableCollection<ActionViewModel> _actions;
        private readonly SourceList<ActionViewModel> _actionsCache;

        public ReactiveCommand<Unit, Unit> CloseCommand { get; }

        public ReadOnlyObservableCollection<ActionViewModel> Actions => _actions;
        
        public ActionBarViewModel(ReactiveCommand<Unit, Unit> closeCommand)
        {
            CloseCommand = closeCommand ?? throw new ArgumentNullException(nameof(closeCommand));
            _actionsCache = new SourceList<ActionViewModel>();

            // The trailing Subscribe activates the chain; without it Add would never reach
            // Actions.
            _actionsCache.Connect().Bind(out _actions, 25).ObserveOnMainThread().Subscribe();
        }

        public void Add(ActionViewModel action)
        {
            if (action == null) throw new ArgumentNullException(nameof(action));

            _actionsCache.Add(action);
        }

    }
}
