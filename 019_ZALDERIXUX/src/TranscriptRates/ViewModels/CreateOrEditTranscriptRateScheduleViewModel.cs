/*
 * Edits one transcript rate for a group: its name, optional start and end dates, and a federal
 * rate schedule. Create mode starts from a blank rate, and edit mode copies the given rate into
 * the view model's properties. Save validates the input, opens a fresh data context, writes the
 * fields onto a tracked entity and saves it. It then passes that entity to the caller's callback
 * and closes the view. The view must assign CloseView and both validation callbacks before running
 * the commands, because they are invoked directly.
 */
using System;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Windows.Input;
using Microsoft.EntityFrameworkCore;
using ReactiveUI;
using ZALDERIX.Data;
using ZALDERIX.Data.Tables.TranscriptRate;
using ZALDERIX.Domain;

namespace ZALDERIX.UX.TranscriptRates.ViewModels
{
	public sealed class CreateOrEditTranscriptRateScheduleViewModel : UXViewModel, ICloseView
	{
		public bool _isCreatingNew;
		public bool IsCreatingNew
		{
			get => _isCreatingNew;
			private set => this.RaiseAndSetIfChanged(ref _isCreatingNew, value);
		}

		string _name = string.Empty;
		public string Name
		{
			get => _name;
			set => this.RaiseAndSetIfChanged(ref _name, value);
		}

		public RateScheduleFederal1ViewModel RateSchedule { get; } = new RateScheduleFederal1ViewModel();

		DateTime? _starts = null;
		public DateTime? Starts
		{
			get => _starts;
			set => this.RaiseAndSetIfChanged(ref _starts, value);
		}

		DateTime? _ends = null;
		public DateTime? Ends
		{
			get => _ends;
			set => this.RaiseAndSetIfChanged(ref _ends, value);
		}

		public Action CloseView { get; set; }

		public ICommand SaveCommand { get; }
		public ICommand CancelCommand { get; }

		public Action OnValidationEmptyName { get; set; }
		public Action OnValidationErrorEndBeforeStart { get; set; }

		public CreateOrEditTranscriptRateScheduleViewModel(
			DataContextBuilder dataContextBuilder,
			TranscriptRateGroupId groupId,
			TranscriptRate rateToEdit,
			Action<TranscriptRate> onSave)
		{
			// A null rateToEdit means create mode, so Load gets a blank TranscriptRate and every
			// field starts empty or defaulted.
			IsCreatingNew = rateToEdit == null;

			Load(rateToEdit ?? new TranscriptRate());

			// Each pushed date is cut back to midnight, so 14:30 on a day becomes 00:00 that day.
			// Setting Starts again re-fires this observable, but the date value is unchanged, so
			// the loop stops after one pass.
			this.WhenAnyValue(vm => vm.Starts)
				.DistinctUntilChanged()
				.Subscribe(s => Starts = s?.Date);

			this.WhenAnyValue(vm => vm.Ends)
				.DistinctUntilChanged()
				.Subscribe(e => Ends = e?.Date);

			SaveCommand = ReactiveCommand.Create(() =>
			{
				if (string.IsNullOrWhiteSpace(Name))
				{
					OnValidationEmptyName.Invoke();
					return;
				}

				// The order check only runs when both dates are set, and equal dates are accepted.
				if (Starts is DateTime s && Ends is DateTime e && e < s)
				{
					OnValidationErrorEndBeforeStart.Invoke();
					return;
				}

				TranscriptRate dbTranscriptRate;
				using (var ctx = dataContextBuilder.GetInstance())
				{
					// The entity is re-read or created inside this context with tracking, so
					// SaveChanges sees the edits; rateToEdit itself is only used for its Id.
					if (rateToEdit == null)
					{
						// A new rate is linked to the group loaded from this same context; First
						// throws if no group has groupId.
						dbTranscriptRate = new TranscriptRate
						{
							TranscriptRateGroup = ctx.DbContext.TranscriptRateGroups.AsTracking().First(g => g.Id == groupId)
						};
						WriteBack(dbTranscriptRate);
						ctx.DbContext.TranscriptRates.Add(dbTranscriptRate);
					}
					else
					{
						dbTranscriptRate = ctx.DbContext.TranscriptRates.AsTracking().First(r => r.Id == rateToEdit.Id);
						WriteBack(dbTranscriptRate);
					}
					ctx.DbContext.SaveChanges();
				}

				// The callback receives the entity after its context has been disposed.
				onSave(dbTranscriptRate);

				CloseView();
			});

			CancelCommand = ReactiveCommand.Create(() =>
			{
				CloseView();
			});
		}

		void Load(TranscriptRate dbTranscriptRate)
		{
			Name = dbTranscriptRate.Name ?? string.Empty;

			// Stored UTC values are shown as local times; WriteBack converts them back with
			// ToUniversalTime.
			Starts = dbTranscriptRate.StartDateUtc?.LocalDateTime;
			Ends = dbTranscriptRate.EndDateUtc?.LocalDateTime;

			// A rate with no readable federal schedule gets a default Federal1, and the schedule
			// stays editable.
			RateSchedule.Load(dbTranscriptRate.TryReadFederal1() ?? new Federal1(), isReadOnly: false);
		}

		void WriteBack(TranscriptRate dbTranscriptRate)
		{
			dbTranscriptRate.Name = Name.Trim();
			dbTranscriptRate.StartDateUtc = Starts?.ToUniversalTime();
			dbTranscriptRate.EndDateUtc = Ends?.ToUniversalTime();
			dbTranscriptRate.SetRates(RateSchedule.GetModel());
		}
	}
}
