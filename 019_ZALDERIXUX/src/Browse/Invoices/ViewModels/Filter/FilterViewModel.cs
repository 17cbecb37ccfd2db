/*
 * Holds the invoice list's filter subject and selected date range, and raises FilterChanged when
 * either changes or when the selected range reports its own change. The constructor wires those
 * notifications. InitializeSettings, called once, loads the saved options and only then starts
 * writing later changes back to local settings. Those writes are throttled and read-modify-write
 * the stored options.
 */
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using ReactiveUI;
using ZALDERIX.Domain;
using ZALDERIX.Domain.Models.Settings.Invoices.Filter;
using ZALDERIX.Data;
using ZALDERIX.Data.PersistenceStores;
using ZALDERIX.UX.Helpers.Extensions;

namespace ZALDERIX.UX.Browse.Invoices.ViewModels.Filter
{
	public sealed class FilterViewModel : UXViewModel
	{
		private FilterRange _selectedFilter;
		private FilterSubject _filterSubject;
		private readonly Subject<Unit> _filterChangedSubject;
		private bool _settingsInitialized;

		public FilterRange SelectedFilter
		{
			get => _selectedFilter;
			set => this.RaiseAndSetIfChanged(ref _selectedFilter, value);
		}

		public FilterSubject FilterSubject
		{
			get => _filterSubject;
			set => this.RaiseAndSetIfChanged(ref _filterSubject, value);
		}

		public Filters Filters { get; }

		public IObservable<Unit> FilterChanged => _filterChangedSubject;

		private DataContextBuilder DataContextBuilder { get; }

		public FilterViewModel(DataContextBuilder dataContextBuilder)
		{
			DataContextBuilder = dataContextBuilder
				?? throw new ArgumentNullException(nameof(dataContextBuilder));

			Filters = new Filters();

			// default filter subject
			FilterSubject = FilterSubject.EntryDate;

			// default range
			SelectedFilter = Filters.ToDate.First();

			// Created before the subscriptions below, because WhenAnyValue reports the current
			// value at once and both handlers call OnFilterChanged during construction.
			_filterChangedSubject = new Subject<Unit>();

			{
				// Holds the subscription to the selected range only. Disposing it on each switch
				// stops an old range from raising FilterChanged, and a null selection leaves no
				// subscription.
				IDisposable rangeChangedSubscription = null;
				this.WhenAnyValue(vm => vm.SelectedFilter)
					.Subscribe(f =>
					{
						rangeChangedSubscription?.Dispose();
						rangeChangedSubscription = f
							?.RangeChanged
							?.Subscribe(_ => OnFilterChanged());
						OnFilterChanged();
					});
			}

			// This fires at once with EntryDate, so construction ends with the Recent count filter
			// selected instead of the ToDate default.
			this.WhenAnyValue(vm => vm.FilterSubject)
				.Subscribe(s =>
				{
					switch (s)
					{
						case FilterSubject.None:
							// sets filter settings to non-clickable state,
							// does not clear data context settings
							SelectedFilter = null;
							break;

						default:
							SelectedFilter = Filters.Recent.First();
							break;
					}

					OnFilterChanged();
				});
		}

		public Task InitializeSettings()
		{
			if (_settingsInitialized)
			{
				return Task.CompletedTask;
			}
			_settingsInitialized = true;

			InvoiceFilterOptions initialOptions;
			using(var context = DataContextBuilder.GetInstance())
			{
				initialOptions = context.LocalContext.InvoiceFilterOptions.Read();
			}

			// The subject is set first because its handler replaces SelectedFilter. A missing
			// stored subject falls back to EntryDate.
			FilterSubject = initialOptions.FilterSubject
				?.ToVMFilterSubject()
				?? FilterSubject.EntryDate;

			// A null stored type becomes the enum default, and Single throws unless exactly one
			// range has that type.
			var filter = Filters
				.GetAllFilters()
				.Single(f => f.FilterType == initialOptions.FilterType.GetValueOrDefault());

			SelectedFilter = filter;

			// A missing stored count becomes 0.
			Filters.Recent.SingleOrDefault().Count = initialOptions.MostRecentCountFilter.Count ?? 0;

			// stop updating local settings on filter change
			// until initial values are set
			_filterChangedSubject
				.Throttle(TimeSpan.FromMilliseconds(250))
				.Subscribe(_ =>
				{
					using(var context = DataContextBuilder.GetInstance())
					{
						// read the current settings so that
						// we do not lose any other settings that we are not controlling
						var current = context.LocalContext.InvoiceFilterOptions.Read();
						current.FilterSubject = FilterSubject.ToDomainFilterSubject();
						// With no range selected (subject None), a null filter type is stored.
						current.FilterType = SelectedFilter?.FilterType;
						current.MostRecentCountFilter.Count = Filters.Recent.SingleOrDefault().Count;
						((IPersistenceStore<InvoiceFilterOptions>)context.LocalContext.InvoiceFilterOptions).Write(current);
					}
				});

			return Task.CompletedTask;
		}

		private void OnFilterChanged()
			=> _filterChangedSubject.OnNext(Unit.Default);
	}
}
