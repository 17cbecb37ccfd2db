/*
 * Backs a dialog that copies one hearing onto a set of chosen dates, alongside three small
 * immutable autocomplete entry types that validate their input in the constructor. The view
 * model's constructor binds the displayed date to a supplied observable, and it enables copy and
 * clear only when a count observable is above zero. Initialize must be called with the
 * selected-dates collection before copying, because it attaches that collection and feeds its
 * Count into the count observable. Copying pushes repository commands through the messenger
 * context and then closes the view. When the view reports that it has closed, the selected dates
 * are cleared.
 */
using DynamicData;
using ReactiveUI;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using ZALDERIX.Domain.Models;
using ZALDERIX.Domain.Models.Attendance;
using ZALDERIX.Services.Repository;
using ZALDERIX.Services.Repository.Commands;

namespace ZALDERIX.UX.Edit.TimeAttendance.ViewModels
{
	public sealed class CityAutocompleteEntry
	{
		#region Parameter-based ctors
		public CityAutocompleteEntry(int id, string city)
		{
			// Zero is a valid id; only negative ids are rejected.
			if (id < 0)
			{ throw new ArgumentOutOfRangeException(nameof(id), "ID cannot be less than zero."); }

			// The city must contain at least one non-whitespace character.
			if (string.IsNullOrWhiteSpace(city))
			{ throw new ArgumentException($"'{nameof(city)}' cannot be null or whitespace.", nameof(city)); }

			this.Id = id;
			this.City = city;
		}
		#endregion

		#region Public Properties
		public int Id { get; }

		public string City { get; }
		#endregion
	}

	public sealed class HearingTypeAutocompleteEntry
	{
		#region Parameter-based ctors
		public HearingTypeAutocompleteEntry(int id, string type)
		{
			if (id < 0)
			{ throw new ArgumentOutOfRangeException(nameof(id), "ID cannot be less than zero."); }

			if (string.IsNullOrWhiteSpace(type))
			{ throw new ArgumentException($"'{nameof(type)}' cannot be null or whitespace.", nameof(type)); }

			this.Id = id;
			this.Type = type;
		}
		#endregion

		#region Public Properties
		public int Id { get; }

		public string Type { get; }
		#endregion
	}

	public sealed class JudgeAutocompleteEntry
	{
		#region Parameter-based ctors
		public JudgeAutocompleteEntry(int id, string initials, JudgeKind kind)
		{
			if (id < 0)
			{ throw new ArgumentOutOfRangeException(nameof(id), "ID cannot be less than zero."); }

			this.Id = id;
			// Uppercases with the invariant culture and then trims, so " ab " becomes "AB"; a null
			// value throws, while a whitespace-only value is accepted and becomes an empty string.
			this.Initials = initials?.ToUpperInvariant().Trim()
			 ?? throw new ArgumentNullException(nameof(initials));

			this.Kind = kind;
		}
		#endregion

		#region Public Properties
		public int Id { get; }

		public string Initials { get; }

		public JudgeKind Kind { get; }
		#endregion
	}

	public sealed class CopyHearingOptionsViewModel : UXViewModel, IHasCloseViewBehavior
	{
		#region Public CloseView Members
		public CloseViewBehavior CloseViewBehavior { get; }
		#endregion

		#region ViewModel-specific
		private readonly ReadOnlyPropertyFacade<int> _selectedDatesCount;
		private readonly IValueObservable<int> _selectedDatesCountObservable;
		private readonly ReadOnlyPropertyFacade<DateTime> _displayDate;
		#endregion

		#region Primitive Constructors
		public CopyHearingOptionsViewModel(Hearing domainModel, MessengerContext messengerContext,
			IReadOnlyValueObservable<DateTime> currentDate)
		{
			if (currentDate == null)
			{ throw new ArgumentNullException(nameof(currentDate)); }

			this.DomainModel = domainModel
			 ?? throw new ArgumentNullException(nameof(domainModel));

			this.MessengerContext = messengerContext
			 ?? throw new ArgumentNullException(nameof(messengerContext));

			this.CloseViewBehavior = new CloseViewBehavior
			(prohibitCloseFromUI: false, viewClosedHandler: ViewClosedHandler);

			// Starts at 0, so copy and clear stay disabled until Initialize pushes the real count
			// of the collection.
			_selectedDatesCountObservable = new ValueObservable<int>(0);
			_selectedDatesCount = this.ReadOnlyPropFacade(vm => vm.SelectedDatesCount);
			_selectedDatesCountObservable.ToProperty(this, _selectedDatesCount);

			_displayDate = this.ReadOnlyPropFacade(vm => vm.DisplayDate);
			currentDate.ToProperty(this, _displayDate);

			// Shared by copy and clear, so both are enabled only while at least one date is
			// selected.
			var canCopyObs = _selectedDatesCountObservable.Select(c => c > 0);

			this.CopyCommand = ReactiveCommand.CreateFromTask
			(
				execute: async () =>
				{
					// Close runs only after DoCopy finishes; if DoCopy throws, the view stays
					// open.
					await this.DoCopy().ConfigureAwait(true);
					this.Close();
				},
				canExecute: canCopyObs
			);

			// Cancel has no canExecute, so it is always enabled, and it closes without pushing any
			// commands.
			this.CancelCommand = ReactiveCommand.Create(execute: () => this.Close());

			this.ClearSelectionCommand = ReactiveCommand.Create
			(
				execute: () => this.SelectedDates.Clear(),
				canExecute: canCopyObs
			);
		}
		#endregion

		#region ViewModel-specific
		private readonly RecyclingCompositeDisposable _viewDisposables = new RecyclingCompositeDisposable();

		public ReactiveCommand<Unit, Unit> CopyCommand { get; }
		public ReactiveCommand<Unit, Unit> CancelCommand { get; }
		public ReactiveCommand<Unit, Unit> ClearSelectionCommand { get; }

		public ObservableCollection<DateTime> SelectedDates { get; private set; }

		public int SelectedDatesCount => this._selectedDatesCount.Value;

		public DateTime DisplayDate => this._displayDate.Value;

		private MessengerContext MessengerContext { get; }

		private Hearing DomainModel { get; }
		#endregion

		#region ViewModel-specific methods
		public void Initialize(ObservableCollection<DateTime> selectedDates)
		{
			// Dispose leftover subscriptions
			this._viewDisposables.Dispose();

			this.SelectedDates = selectedDates
			 ?? throw new ArgumentNullException(nameof(selectedDates));

			// Every change to Count is forwarded into the count observable, which drives
			// SelectedDatesCount and both canExecute conditions; the disposal above drops the
			// subscription from any earlier call.
			this.WhenAnyValue(vm => vm.SelectedDates.Count)
			 .Subscribe(c => this._selectedDatesCountObservable.OnNext(c))
			 .DisposeWith(this._viewDisposables);
		}

		/// <summary>
		/// All EnsureDayExists commands come before any AddHearing command, so each target day is
		/// requested before a hearing is added to it; for example, two dates yield four commands:
		/// two for the days, then two for the hearings.
		/// </summary>
		private async Task DoCopy()
		{
			var selectedDates = this.SelectedDates
			 .Select(d => DateOnly.FromDateTime(d))
			 .ToList();

			var thisHearingSnapshot = this.DomainModel.GetSnapshot();

			var commands = selectedDates.Select(d => new EnsureDayExistsCommand(new DaySnapshot(d)) as IRepositoryCommand)
			 .Concat(selectedDates.Select(d =>
			 {
				 // Each copied time span gets id 0 and keeps only the start and end of the source
				 // span.
				 var copyingHearingTimeSpans = thisHearingSnapshot.HearingTimeSpans
				  .Select(htsSnapshot => new HearingTimeSpan(0, htsSnapshot.Start, htsSnapshot.End));

				 var copyingHearingTimeSpanList = new SourceList<HearingTimeSpan>()
				  .With(copyingHearingTimeSpans);

				 var copyingHearing = new Hearing(copyingHearingTimeSpanList);
				 // The mapping runs first, so the id and day assigned below replace the values
				 // copied from the source hearing.
				 copyingHearing.MapFromSnapshot(thisHearingSnapshot);
				 copyingHearing.Id.Value = 0;
				 copyingHearing.Day.Id.Value = d;

				 return new AddHearingCommand(copyingHearing);
			 }));

			await this.MessengerContext.Push(cmds: commands);
		}

		private void Close()
		{
			this.CloseViewBehavior.ViewModelTryPerformClose();
		}
		#endregion

		#region Base Overrides
		public void Activate()
		{ }

		private void Deactivate()
		{
			// This is the same collection object that was passed to Initialize, so the caller's
			// collection is emptied as well.
			this.SelectedDates.Clear();
		}
		#endregion

		#region View Actions
		private void ViewClosedHandler(CloseViewBehavior.CloseResponse response)
		{
			this.Deactivate();
		}
		#endregion
	}
}
