/*
 * Keeps the time-attendance display options (currently whether hearings are expanded) in step with
 * local storage and with other views. InitializeAsync reads the stored options, binds them into
 * the ExpandHearings facade and then sets Loaded. From then on, changes to ExpandHearings are
 * throttled and saved by pushing an update command through the repository messenger. The same
 * update command arriving from any other sender reloads the options here.
 */
using System;
using ZALDERIX.Domain.Models.Settings;
using ZALDERIX.Services.Repository;
using ZALDERIX.Services.Repository.Commands;
using ZALDERIX.Data;
using System.Reactive;
using System.Reactive.Disposables;
using ReactiveUI;
using System.Threading;
using System.Threading.Tasks;
using System.Reactive.Linq;

namespace ZALDERIX.UX.Browse.TimeAttendance.ViewModels
{
	public sealed class DisplayOptionsViewModel : UXViewModel, IDisposable
	{
		private bool _loaded;
		private readonly PropertyFacade<bool> _expandHearings;
		
		
		#region Init 
		private DataContextBuilder DataContextBuilder { get; }

		private CompositeDisposable CompositeDisposable { get; }
		= new CompositeDisposable();

		public DisplayOptionsViewModel(DataContextBuilder dataContextBuilder, IRepositoryMessenger messenger)
		{
			DataContextBuilder = dataContextBuilder ?? throw new ArgumentNullException(nameof(dataContextBuilder));
			if (messenger is null) { throw new ArgumentNullException(nameof(messenger)); }

			
			_expandHearings = this.PropFacade(vm => vm.ExpandHearings);


			var messengerContext = new MessengerContext("TimeAttendanceDisplayOptions", messenger);
			messengerContext.Messenger.Commands.Subscribe(cc =>
			{
				if (!(cc.Command is UpdateTimeAttendanceDisplayOptionsCommand updateCommand)) { return; }
				// Commands this instance pushed itself are ignored, so a save does not come back
				// as a reload.
				if (cc.Source == messengerContext) { return; }
				this.Load(updateCommand.Model);
			}).DisposeWith(this.CompositeDisposable);

			// Model is read when the command runs, not when it is created, so each save sends
			// whatever options were loaded most recently.
			this.SaveCommand = ReactiveCommand.CreateFromTask(async () => await messengerContext.Push(
				CancellationToken.None, new UpdateTimeAttendanceDisplayOptionsCommand(this.Model)));

			// WhenAnyValue also fires when Loaded turns true, so a save follows initialization
			// even without a user change. Toggles less than 250 ms apart collapse into one
			// emission carrying the last value: a toggle at 0 ms and another at 100 ms yield one
			// save near 350 ms.
			this.ExpandHearingsChanged = this
				.WhenAnyValue(vm => vm.Loaded, vm => vm.ExpandHearings, (loaded, expandHearings) => (loaded, expandHearings))
				.Where(x => x.loaded)
				.Throttle(TimeSpan.FromMilliseconds(250))
				.Select( x => x.expandHearings);

			// Save updates automatically 
			this.ExpandHearingsChanged
				.Select(_ => Unit.Default)
				.InvokeCommand(this.SaveCommand)
				.DisposeWith(this.CompositeDisposable);


		}
		#endregion

		#region Properties

		public bool Loaded
		{
			get => _loaded;
			private set => this.RaiseAndSetIfChanged(ref _loaded, value);
		}

		public bool ExpandHearings
		{
			get => _expandHearings.Value; set => _expandHearings.Value = value;
		}

		private LocalTimeAttendance Model { get; set; }

		#endregion
		#region Observables

		public IObservable<bool> ExpandHearingsChanged { get; }
		#endregion

		#region Private Methods

		private void Load(LocalTimeAttendance model)
		{
			this.Model = model ?? throw new ArgumentNullException(nameof(model));

			// The stored ExpandEvents value drives the ExpandHearings facade, which is the value
			// the throttled save pipeline watches.
			model.ExpandEvents.ToProperty(this, _expandHearings);

		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Runs synchronously and returns an already completed task. The data context is disposed
		/// as soon as the options are read, and Loaded is set only afterwards, so saving cannot
		/// begin before Model is assigned.
		/// </summary>
		public Task InitializeAsync()
		{
			using (var context = this.DataContextBuilder.GetInstance())
			{
				this.Load(context.LocalContext.TimeAttendance.Read());
			}
			this.Loaded = true;
			return Task.CompletedTask;
		}


		#endregion

		#region Commands 

		ReactiveCommand<Unit, Unit> SaveCommand { get; }


		#endregion
		/// <summary>
		/// Disposing ends both the messenger subscription and the automatic save pipeline.
		/// </summary>
		public void Dispose() => this.CompositeDisposable.Dispose();

	}


}
