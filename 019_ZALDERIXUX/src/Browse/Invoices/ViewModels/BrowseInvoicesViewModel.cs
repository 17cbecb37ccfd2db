/*
 * Drives the invoice browse list. It loads the invoices that match the toolbar filter from the
 * database into a cache keyed by Id. A DynamicData pipeline then filters, sorts and pages that
 * cache, binds it to Invoices on the main thread and recomputes the totals. Filter changes and
 * drops in the cache count feed a trigger throttled to 250 ms; the trigger cancels any running
 * load and starts the load command again. Before each query, the same filter is pushed into the
 * cache filter, sort and page subjects, so that rows added later by messages obey it too.
 * Initialize must be called before item actions are built.
 */
using DynamicData;
using DynamicData.Binding;
using Microsoft.EntityFrameworkCore;
using ReactiveUI;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using ZALDERIX.Data;
using ZALDERIX.Data.Tables.Invoice;
using ZALDERIX.Domain.Models.Invoice;
using ZALDERIX.Domain.Models.Invoice.Private;
using ZALDERIX.Services.Repository;
using ZALDERIX.Services.Repository.Commands;
using ZALDERIX.UX.Browse.Invoices.ViewModels.Filter;
using ZALDERIX.UX.Browse.Invoices.ViewModels.ItemActions;
using ZALDERIX.UX.Browse.Invoices.ViewModels.PrintServices;
using AO44Invoice = ZALDERIX.Domain.Models.Invoice.AO44Invoice;
using PrivateInvoice = ZALDERIX.Domain.Models.Invoice.Private.PrivateInvoice;

namespace ZALDERIX.UX.Browse.Invoices.ViewModels
{
    #region Type Declaration

    public sealed partial class BrowseInvoicesViewModel
        : UXViewModel
        , ICollectionOwner<InvoiceItemViewModel, int>
        , IDisposable
    {
        /// <summary>
        /// Starts false and becomes true once, after the first load completes. Until then
        /// isExecuting reports loading even while the command is idle.
        /// </summary>
        private readonly BehaviorSubject<Boolean> FirstLoadFinished = new BehaviorSubject<Boolean>(false);
        /// <summary>
        /// Each load pushes whether the invoices table is empty, and add messages push false.
        /// RangeIsEmpty and NoEntries combine over this subject, so neither updates until it has
        /// fired at least once.
        /// </summary>
        private readonly Subject<bool> _noEntriesSubject = new Subject<Boolean>();
        private readonly Subject<Unit> _triggerLoadCommandSubject = new Subject<Unit>();

        /// <summary>
        /// These three subjects feed the pipeline's Filter, Sort and Virtualise steps.
        /// ApplyCacheFilters pushes new values into them before each database query.
        /// </summary>
        private readonly Subject<Func<InvoiceItemUpdate, Boolean>> _cacheFilterSubject = new Subject<Func<InvoiceItemUpdate, Boolean>>();
        private readonly Subject<IComparer<InvoiceItemUpdate>> _cacheSortSubject = new Subject<IComparer<InvoiceItemUpdate>>();
        private readonly Subject<VirtualRequest> _cacheVirtualRequestSubject = new Subject<VirtualRequest>();

        private readonly ReadOnlyObservableCollection<InvoiceItemViewModel> _invoices;
        /// <summary>
        /// Keyed by Item.Id, so an add for an Id that is already cached replaces the existing
        /// entry.
        /// </summary>
        private readonly SourceCache<InvoiceItemUpdate, Int32> _invoiceCache;

        private InvoiceItemViewModel _selectedInvoice;

        private readonly ObservableAsPropertyHelper<Boolean> _isLoading;
        private readonly ObservableAsPropertyHelper<Boolean> _rangeIsEmpty;
        private readonly ObservableAsPropertyHelper<Boolean> _noEntries;
        private readonly ReactiveCommand<Unit, Unit> _loadCommand;
        private readonly UXObservableCollectionAdaptor<InvoiceItemViewModel, Int32, InvoiceItemUpdate> _collectionAdaptor;

        private decimal _invoiceTotalAmount;
        private decimal _invoiceTotalPaid;
        private decimal _invoiceTotalDue;

        #region Construction

        public BrowseInvoicesViewModel(DataContextBuilder dataContextBuilder, IEditorHostBuilder editorHostLocator, IObservable<Boolean> editorIsOpen, MessengerContext messengerContext)
        {
            if (editorIsOpen is null) throw new ArgumentNullException(nameof(editorIsOpen));
            this.DataContextBuilder = dataContextBuilder ?? throw new ArgumentNullException(nameof(dataContextBuilder));
            this.EditorHostLocator = editorHostLocator ?? throw new ArgumentNullException(nameof(editorHostLocator));
            this.MessengerContext = messengerContext ?? throw new ArgumentNullException(nameof(messengerContext));
            _collectionAdaptor = new(this, 25);

            _invoiceCache = new SourceCache<InvoiceItemUpdate, Int32>(u => u.Item.Id);

            // The first Sort and Virtualise choose which rows form the page, and the second Sort
            // orders that page by Number. With a count filter of 10 on entry date, for example,
            // the 10 latest entries are shown in ascending number order. AutoRefresh re-emits when
            // item properties change, so payment edits update the totals. Pipeline errors are
            // rethrown on the main thread scheduler.
            _invoiceCache.Connect()
                .Filter(_cacheFilterSubject)
                .Sort(_cacheSortSubject)
                .Virtualise(_cacheVirtualRequestSubject)
                .OnItemAdded(u =>
                {
                    // Only update the selected invoice if the invoice was created from the editor.
                    if (u.CreatedFromEditor)
                        this.SelectedInvoice = u.Item;
                })
                .Sort(Comparer<InvoiceItemUpdate>.Create((a, b) => a.Item.Number.CompareTo(b.Item.Number)))
                .ObserveOnMainThread()
                .Bind(out _invoices, adaptor: _collectionAdaptor)
                .Transform(u => u.Item)
                .AutoRefresh()
                .Do(cs =>
                {
                    (decimal totalAmount, decimal totalPaid, decimal totalDue) = this.Invoices.Aggregate((decimal.Zero, decimal.Zero, decimal.Zero), (acc, i) => (acc.Item1 + i.Amount, acc.Item2 + i.AmountPaid, acc.Item3 + i.AmountDue));
                    // The fold runs over the bound Invoices collection, so the totals cover only
                    // the filtered and paged rows. An empty list gives three zeros.
                    this.InvoiceTotalAmount = totalAmount;
                    this.InvoiceTotalPaid = totalPaid;
                    this.InvoiceTotalDue = totalDue;
                })
                .Subscribe(
                    onNext: _ => { },
                    onError: ex => RxApp.MainThreadScheduler.Schedule(() => { throw new Exception("Unexpected exception on reactive list pipeline.", ex); })
                )
                .DisposeWith(this);

            // Each throttled trigger fires this before invoking the command. TakeUntil then
            // unsubscribes the previous execution, and StartAsync signals its cancellation token,
            // which the load observes.
            Subject<Unit> cancelLoadSubject = new Subject<Unit>();

            // Task.Run keeps the database work off the UI thread.
            _loadCommand = ReactiveCommand.CreateFromObservable(
                () => Observable.StartAsync(
                        ct => Task.Run(
                            async () =>
                            {
                                await LoadInvoicesForSelectedRange(ct);

                                // The guard makes FirstLoadFinished emit true only once, however
                                // many loads run.
                                if (!this.FirstLoadFinished.Value)
                                    this.FirstLoadFinished.OnNext(true);
                            }
                        )
                    )
                    .TakeUntil(cancelLoadSubject) // cancel on subsequent executions of this pipeline
            );

            // True while the command runs, or at any time before the first load has finished.
            IObservable<Boolean> isExecuting = Observable.CombineLatest(_loadCommand.IsExecuting, this.FirstLoadFinished,
                (executing, firstLoadFinished) => executing || !firstLoadFinished);
            // RangeIsEmpty below is true when the cache is empty, no load is running and the table
            // does have invoices; that is, the filter matched nothing. NoEntries is true when the
            // table itself is empty and no load is running.
            _isLoading = isExecuting.ToProperty(this, vm => vm.IsLoading, initialValue: false);

            // Do not forget to invoke _noEntriesSubject.OnNext in load command
            _rangeIsEmpty = Observable.CombineLatest(_invoiceCache.CountChanged, isExecuting, _noEntriesSubject,
                (newCount, loading, noEntries) => newCount == 0 && !loading && !noEntries)
                .ToProperty(this, vm => vm.RangeIsEmpty, initialValue: false);

            // Do not forget to invoke _noEntriesSubject.OnNext in load command
            _noEntries = Observable.CombineLatest(isExecuting, _noEntriesSubject,
                (loading, noEntries) => noEntries && !loading)
                .ToProperty(this, vm => vm.NoEntries, initialValue: false);

            IObservable<InvoiceItemViewModel> selectedInvoice = this.WhenAnyValue(vm => vm.SelectedInvoice);

            // The toolbar gets the same loading stream and the selection stream, so it can react
            // to both.
            this.ToolbarViewModel = new ToolbarViewModel(editorHostLocator, dataContextBuilder, editorIsOpen, isExecuting, selectedInvoice);

            // Throttle collapses a burst of triggers into one load, fired 250 ms after the last
            // trigger in the burst.
            _triggerLoadCommandSubject.Throttle(TimeSpan.FromMilliseconds(250))
                .Subscribe(_ =>
                {
                    // Cancel any in-flight operations that may be running
                    cancelLoadSubject.OnNext(Unit.Default);

                    UXHelpers.Invoke(_loadCommand);
                });

            // A reload is needed when a filter is active and the cache holds fewer rows than the
            // range's Count. For example, with a range Count of 50, a remove that leaves 49 cached
            // rows triggers a load to refill the cache.
            bool ShouldLoadAdditionalEntries(int count, FilterSubject filterSubject, FilterRange range)
                => range is not null &&
                    count < range.Count &&
                    filterSubject != FilterSubject.None;

            // Because this uses CombineLatest, the check also runs when the filter subject or the
            // selected range changes, not only when the count changes.
            _invoiceCache.CountChanged
                .CombineLatest(
                    this.WhenAnyValue(vm => vm.ToolbarViewModel.FilterViewModel.FilterSubject),
                    this.WhenAnyValue(vm => vm.ToolbarViewModel.FilterViewModel.SelectedFilter),
                    ShouldLoadAdditionalEntries
                )
                .Where(_ => _)
                .Subscribe(_ => _triggerLoadCommandSubject.OnNext(default(Unit)));

            // Every filter change goes through the same throttled trigger, and so also cancels any
            // in-flight load.
            this.ToolbarViewModel.FilterViewModel.FilterChanged.SubscribeSafe(_triggerLoadCommandSubject);

            // Switches the filter to entry date with the first entry of the Recent filters. First
            // throws if that list is empty.
            this.ViewRecentInvoicesCommand = ReactiveCommand.Create(() =>
            {
                var filterViewModel = this.ToolbarViewModel.FilterViewModel;
                filterViewModel.FilterSubject = FilterSubject.EntryDate;
                filterViewModel.SelectedFilter = filterViewModel.Filters.Recent.First();
            });

            // Messages are observed on the main thread, so cache edits and changes to
            // SelectedInvoice happen there.
            messengerContext.Messenger.Commands
                .ObserveOnMainThread()
                .Subscribe(HandleRepositoryMessages)
                .DisposeWith(this);
        }

        #endregion

        public ToolbarViewModel ToolbarViewModel { get; }

        public ReadOnlyObservableCollection<InvoiceItemViewModel> Invoices => _invoices;
        public InvoiceItemViewModel SelectedInvoice
        {
            get => _selectedInvoice;
            set => this.RaiseAndSetIfChanged(ref _selectedInvoice, value);
        }
        public Boolean IsLoading => _isLoading.Value;
        public Boolean RangeIsEmpty => _rangeIsEmpty.Value;
        public Boolean NoEntries => _noEntries.Value;
        public ReactiveCommand<Unit, Unit> ViewRecentInvoicesCommand { get; }

        public ILocalOnlyDataContextBuilder LocalOnlyDataContextBuilder => this.DataContextBuilder;

        /// <summary>
        /// With nothing selected, the key reported is 0 and the value is null.
        /// </summary>
        KeyValuePair<Int32, InvoiceItemViewModel> ICollectionOwner<InvoiceItemViewModel, Int32>.SelectedItem
        {
            get => new(this.SelectedInvoice?.Id ?? 0, this.SelectedInvoice);
            set => this.SelectedInvoice = value.Value;
        }

        /// <summary>
        /// The view assigns this callback; while it is null, the interface call does nothing.
        /// </summary>
        public Action CoerceSelectedItemFromView { get; set; }

        void ICollectionOwner<InvoiceItemViewModel, Int32>.CoerceSelectedItemFromView() => CoerceSelectedItemFromView?.Invoke();


        #region Invoice Totals

        public decimal InvoiceTotalAmount
        {
            get => _invoiceTotalAmount;
            private set => this.RaiseAndSetIfChanged(ref _invoiceTotalAmount, value);
        }

        public decimal InvoiceTotalPaid
        {
            get => _invoiceTotalPaid;
            private set => this.RaiseAndSetIfChanged(ref _invoiceTotalPaid, value);
        }

        public decimal InvoiceTotalDue
        {
            get => _invoiceTotalDue;
            private set => this.RaiseAndSetIfChanged(ref _invoiceTotalDue, value);
        }

        #endregion

        #region Private Properties

        /// <summary>
        /// Defaults used when no filter applies: accept every item, treat all items as equal for
        /// sorting, and page from 0 with Int32.MaxValue rows, which means no effective paging.
        /// </summary>
        private static readonly Func<InvoiceItemUpdate, Boolean> DefaultCacheFilter = _ => true;
        private static readonly IComparer<InvoiceItemUpdate> DefaultCacheSortComparer =
            Comparer<InvoiceItemUpdate>.Create((a, b) => 0);
        private static readonly VirtualRequest DefaultCacheVirtualRequest = new VirtualRequest(0, Int32.MaxValue);

        /// <summary>
        /// These are null until Initialize runs. BuildItemAction throws InvalidOperationException
        /// if it is called before then.
        /// </summary>
        private Func<Int32, Boolean> QueryConfirmDelete { get; set; }
        private IAO44InvoicePrintService AO44InvoicePrintService { get; set; }
        private ICJA24VoucherPrintService CJA24VoucherPrintService { get; set; }
        private ISF1034VoucherPrintService SF1034VoucherPrintService { get; set; }
        private IPrivateInvoicePrintService PrivateInvoicePrintService { get; set; }

        private DataContextBuilder DataContextBuilder { get; }
        private IEditorHostBuilder EditorHostLocator { get; }
        private MessengerContext MessengerContext { get; }

        private const string Ex_PrintServiceNotInitialized = "Print services have not been initialized yet.";
        private const string Ex_QueryConfirmDeleteNotInitialized = "Delete confirmation action has not been initialized yet.";
        #endregion

        #region Public Methods

        public void Initialize(
            Func<Int32, Boolean> queryConfirmDelete,
            IAO44InvoicePrintService ao44InvoicePrintService,
            ICJA24VoucherPrintService cja24VoucherPrintService,
            ISF1034VoucherPrintService sf1034VoucherPrintService,
            IPrivateInvoicePrintService privateInvoicePrintService
        )
        {
            this.QueryConfirmDelete = queryConfirmDelete ?? throw new ArgumentNullException(nameof(queryConfirmDelete));

            this.AO44InvoicePrintService = ao44InvoicePrintService ?? throw new ArgumentNullException(nameof(ao44InvoicePrintService));
            this.CJA24VoucherPrintService = cja24VoucherPrintService ?? throw new ArgumentNullException(nameof(cja24VoucherPrintService));
            this.SF1034VoucherPrintService = sf1034VoucherPrintService ?? throw new ArgumentNullException(nameof(sf1034VoucherPrintService));
            this.PrivateInvoicePrintService = privateInvoicePrintService ?? throw new ArgumentNullException(nameof(privateInvoicePrintService));

            // Starts loading the toolbar settings without awaiting them; Initialize returns before
            // they finish.
            Observable.StartAsync(
                () => this.ToolbarViewModel.InitializeSettings()
            ).Subscribe();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Pushes the cache filters first, then checks whether the table has any invoice at all,
        /// queries the filtered rows and loads them into the cache in a single edit.
        /// </summary>
        private async Task LoadInvoicesForSelectedRange(System.Threading.CancellationToken ct)
        {
            // Update CacheFilterSubject and CacheVirtualRequestSubject first so that when the invoices are loaded into the user interface,
            // they will respect the result of the filters.
            ApplyCacheFilters();

            using (var lease = this.DataContextBuilder.GetInstance())
            {
                // This counts the whole table, not the filtered query, so NoEntries means no
                // invoices exist at all.
                _noEntriesSubject.OnNext(!(await lease.DbContext.Invoices.AnyAsync(ct)));

                // ConfigureAwait(false) lets the following cache edit run on a pool thread; the
                // pipeline moves its output to the main thread later.
                var dbInvoices =
                    await ApplyDbContextFilters(lease.DbContext.Invoices)
                        .IncludePagePrices()
                        .AsNoTracking()
                        .ToListAsync(ct)
                        .ConfigureAwait(false);

                _invoiceCache.Edit(updater =>
                {
                    var sync = _collectionAdaptor.CreateSyncContext(nameof(LoadInvoicesForSelectedRange));
                    // Items are built with createdFromEditor false, so a load never changes the
                    // selection. All items share one sync context taken from the adaptor.
                    updater.Load(dbInvoices,
                        dbi => dbi.Id,
                        dbi => new InvoiceItemUpdate(
                            BuildInvoiceItem(dbi.AsDomainInvoice()),
                            createdFromEditor: false,
                            syncContext: sync
                        ),
                        ct
                    );
                });

                // If cancellation was requested during the edit, this makes the run end as
                // cancelled instead of completing.
                ct.ThrowIfCancellationRequested();
            }
        }

        private InvoiceItemViewModel BuildInvoiceItem(IInvoice invoice) => new InvoiceItemViewModel(
            invoice: invoice, itemActionBuilder: BuildItemAction
        );

        /// <summary>
        /// With no filter subject, the query is returned unfiltered. A date range adds a Where
        /// clause, and a count range orders by the chosen date and takes the first N rows. Any
        /// other range type throws.
        /// </summary>
        private IQueryable<Invoice> ApplyDbContextFilters(IQueryable<Invoice> query)
        {
            if (query is null) throw new ArgumentNullException(nameof(query));

            FilterViewModel viewModel = this.ToolbarViewModel.FilterViewModel;
            FilterSubject subject = viewModel.FilterSubject;
            switch (viewModel.FilterSubject)
            {
                case FilterSubject.None:
                    return query;
                default:
                    switch (viewModel.SelectedFilter)
                    {
                        case DateFilterRange dFilter:
                            return query.Where(GetDbContextFilterDateRangeExpression(dFilter, viewModel.FilterSubject));
                        case CountFilterRange cFilter:
                            return ApplyDbContextMostRecentFilter(query, cFilter, subject);
                        default:
                            throw new NotImplementedException($"Unknown filter range '{viewModel.SelectedFilter}'");
                    }
            }
        }

        /// <summary>
        /// With Count 20 and EntryDate, for example, this returns the 20 invoices with the latest
        /// entry dates. It must match ApplyCacheMostRecentFilter so the cache selects the same
        /// rows.
        /// </summary>
        private IQueryable<Invoice> ApplyDbContextMostRecentFilter(IQueryable<Invoice> query, CountFilterRange range, FilterSubject subject)
        {
            if (query is null) throw new ArgumentNullException(nameof(query));
            if (range is null) throw new ArgumentNullException(nameof(range));
            return subject switch
            {
                FilterSubject.EntryDate => query.OrderByDescending(i => i.EntryDate).Take(range.Count),
                FilterSubject.OrderDate => query.OrderByDescending(i => i.OrderDate).Take(range.Count),
                FilterSubject.DeliveryDate => query.OrderByDescending(i => i.DeliveryDate).Take(range.Count),
                _ => throw new NotImplementedException($"Unknown enum value '{subject}'"),
            };
        }

        /// <summary>
        /// This is the in-memory mirror of ApplyDbContextFilters. It chooses predicate, sort and
        /// page in the same way, so rows added later by messages are filtered exactly as the query
        /// would filter them.
        /// </summary>
        private void ApplyCacheFilters()
        {
            FilterViewModel viewModel = this.ToolbarViewModel.FilterViewModel;
            switch (viewModel.FilterSubject)
            {
                case FilterSubject.None:
                    _cacheFilterSubject.OnNext(DefaultCacheFilter);
                    _cacheSortSubject.OnNext(DefaultCacheSortComparer);
                    _cacheVirtualRequestSubject.OnNext(DefaultCacheVirtualRequest);
                    break;
                default:
                    switch (viewModel.SelectedFilter)
                    {
                        case DateFilterRange dFilter:
                            _cacheFilterSubject.OnNext(GetCacheFilterDateRangeExpression(dFilter, viewModel.FilterSubject));
                            _cacheSortSubject.OnNext(DefaultCacheSortComparer);
                            _cacheVirtualRequestSubject.OnNext(DefaultCacheVirtualRequest);
                            break;
                        case CountFilterRange cFilter:
                            ApplyCacheMostRecentFilter(cFilter, viewModel.FilterSubject);
                            break;
                        default:
                            throw new NotImplementedException($"Unknown filter range '{viewModel.SelectedFilter}'");
                    }
                    break;
            }
        }

        /// <summary>
        /// A count filter keeps every row in the cache, sorts it descending by the chosen date and
        /// pages the first range.Count rows. The expression is compiled once for each call.
        /// </summary>
        private void ApplyCacheMostRecentFilter(CountFilterRange range, FilterSubject subject)
        {
            if (range is null) throw new ArgumentNullException(nameof(range));

            void InnerApply(Expression<Func<InvoiceItemViewModel, DateTime?>> property)
            {
                var getDate = property.Compile();

                _cacheFilterSubject.OnNext(DefaultCacheFilter);
                _cacheSortSubject.OnNext(SortExpressionComparer<InvoiceItemUpdate>.Descending(i => getDate(i.Item)));
                _cacheVirtualRequestSubject.OnNext(new VirtualRequest(0, range.Count));
            }

            switch (subject)
            {
                case FilterSubject.EntryDate:
                    InnerApply(i => i.EntryDate);
                    break;

                case FilterSubject.OrderDate:
                    InnerApply(i => i.OrderDate);
                    break;

                case FilterSubject.DeliveryDate:
                    InnerApply(i => i.DeliveryDate);
                    break;

                default:
                    throw new NotImplementedException($"Unknown enum value '{subject}'");
            }
        }

        /// <summary>
        /// Only the date parts are compared and both ends are inclusive. So an invoice timed late
        /// on the End day still matches, even when End carries an earlier time. A null delivery
        /// date never matches.
        /// </summary>
        private Expression<Func<Invoice, Boolean>> GetDbContextFilterDateRangeExpression(DateFilterRange range, FilterSubject subject)
        {
            if (range is null) throw new ArgumentNullException(nameof(range));

            return subject switch
            {
                FilterSubject.EntryDate => i => ((i.EntryDate.Date >= range.Start.Date) && (i.EntryDate.Date <= range.End.Date)),
                FilterSubject.OrderDate => i => ((i.OrderDate.Date >= range.Start.Date) && (i.OrderDate.Date <= range.End.Date)),
                FilterSubject.DeliveryDate => i => (i.DeliveryDate != null && (i.DeliveryDate.Value.Date >= range.Start.Date) && (i.DeliveryDate.Value.Date <= range.End.Date)),
                _ => throw new NotImplementedException($"Unknown enum value '{subject}'"),
            };
        }

        /// <summary>
        /// This must stay logically identical to GetDbContextFilterDateRangeExpression, or cached
        /// rows added by messages would disagree with the query result.
        /// </summary>
        private Func<InvoiceItemUpdate, Boolean> GetCacheFilterDateRangeExpression(DateFilterRange range, FilterSubject subject)
        {
            if (range is null) throw new ArgumentNullException(nameof(range));

            return subject switch
            {
                FilterSubject.EntryDate => (u) => u.Item.EntryDate.Date >= range.Start.Date && u.Item.EntryDate.Date <= range.End.Date,
                FilterSubject.OrderDate => (u) => u.Item.OrderDate.Date >= range.Start.Date && u.Item.OrderDate.Date <= range.End.Date,
                FilterSubject.DeliveryDate => (u) => u.Item.DeliveryDate != null && u.Item.DeliveryDate.Value.Date >= range.Start.Date && u.Item.DeliveryDate.Value.Date <= range.End.Date,
                _ => throw new NotImplementedException($"Unknown enum value '{subject}'"),
            };
        }

        /// <summary>
        /// The kind is read once, when the action is built. The closure passed in re-reads the
        /// invoice on each use and casts it to the type matching that kind. Unknown kinds throw.
        /// </summary>
        private ItemActionViewModel BuildItemAction(Func<IInvoice> getInvoice)
        {
            Domain.Models.Invoice.InvoiceKind kind = getInvoice().Header.InvoiceKind;
            return kind switch
            {
                Domain.Models.Invoice.InvoiceKind.AO44 =>
                    new AO44ItemActionViewModel(
                            () => (AO44Invoice)getInvoice(),
                            this.EditorHostLocator,
                            this.AO44InvoicePrintService ?? throw new InvalidOperationException(Ex_PrintServiceNotInitialized),
                            this.DataContextBuilder,
                            this.MessengerContext,
                            this.QueryConfirmDelete ?? throw new InvalidOperationException(Ex_QueryConfirmDeleteNotInitialized)
                        ),
                Domain.Models.Invoice.InvoiceKind.CJA24 =>
                    new CJA24ItemActionViewModel(
                        () => (CJA24Voucher)getInvoice(),
                            this.EditorHostLocator,
                            this.CJA24VoucherPrintService ?? throw new InvalidOperationException(Ex_PrintServiceNotInitialized),
                            this.DataContextBuilder,
                            this.MessengerContext,
                            this.QueryConfirmDelete ?? throw new InvalidOperationException(Ex_QueryConfirmDeleteNotInitialized)
                        ),
                Domain.Models.Invoice.InvoiceKind.SF1034 =>
                    new SF1034ItemActionViewModel(
                        () => (SF1034Voucher)getInvoice(),
                            this.EditorHostLocator,
                            this.SF1034VoucherPrintService ?? throw new InvalidOperationException(Ex_PrintServiceNotInitialized),
                            this.DataContextBuilder,
                            this.MessengerContext,
                            this.QueryConfirmDelete ?? throw new InvalidOperationException(Ex_QueryConfirmDeleteNotInitialized)
                        ),
                Domain.Models.Invoice.InvoiceKind.Private =>
                    new PrivateInvoiceItemActionViewModel(
                        () => (PrivateInvoice)getInvoice(),
                            this.EditorHostLocator,
                            this.PrivateInvoicePrintService ?? throw new InvalidOperationException(Ex_PrintServiceNotInitialized),
                            this.DataContextBuilder,
                            this.MessengerContext,
                            this.QueryConfirmDelete ?? throw new InvalidOperationException(Ex_QueryConfirmDeleteNotInitialized)
                        ),
                _ => throw new InvalidOperationException($"Cannot create {nameof(ItemActionViewModel)} for unknown invoice kind {kind}.")
            };
        }

        #endregion

        /// <summary>
        /// Releases the disposables tracked for this view model.
        /// </summary>
        public void Dispose() => DisposableTracker.Dispose();
    }

    #endregion
}
