/*
 * Asks for a name and inserts a new active rate group with the "federal_custom" jurisdiction, then
 * closes the view. The caller reads CreatedId afterwards; it holds the new group's key after Okay,
 * and it is null after Cancel.
 */
using System;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Windows.Input;
using ReactiveUI;
using ZALDERIX.Data;
using ZALDERIX.Data.Tables.TranscriptRate;
using ZALDERIX.Domain;

namespace ZALDERIX.UX.TranscriptRates.ViewModels
{
	public sealed class CreateTranscriptRateGroupViewModel : UXViewModel, ICloseView
	{
		string _name = string.Empty;
		public string Name
		{
			get => _name;
			set => this.RaiseAndSetIfChanged(ref _name, value);
		}

		TranscriptRateGroupId? _createdId = null;
		public TranscriptRateGroupId? CreatedId
		{
			get => _createdId;
			private set => this.RaiseAndSetIfChanged(ref _createdId, value);
		}

		public ICommand OkayCommand { get; }
		public ICommand CancelCommand { get; }

		public Action CloseView { get; set; }
		public Action OnValidationErrorNameIsEmpty { get; set; }

		public CreateTranscriptRateGroupViewModel(DataContextBuilder dataContextBuilder)
		{
			OkayCommand = ReactiveCommand.Create(() =>
			{
				// A blank or whitespace-only name is rejected before any database work.
				if (string.IsNullOrWhiteSpace(Name))
				{
					OnValidationErrorNameIsEmpty.Invoke();
					return;
				}

				using (var ctx = dataContextBuilder.GetInstance())
				{
					var g = new TranscriptRateGroup
					{
						IsActive = true,
						Jurisdiction = "federal_custom",
						Name = Name.Trim()
					};
					ctx.DbContext.TranscriptRateGroups.Add(g);
					ctx.DbContext.SaveChanges();

					// The Id is read after SaveChanges so that it reflects the stored row, and it
					// is set before CloseView so the caller can read it once the view closes.
					CreatedId = g.Id;
					CloseView();
				}
			});

			CancelCommand = ReactiveCommand.Create(() =>
			{
				// Clearing CreatedId tells the caller that no group was created.
				CreatedId = null;
				CloseView();
			});
		}
	}
}
