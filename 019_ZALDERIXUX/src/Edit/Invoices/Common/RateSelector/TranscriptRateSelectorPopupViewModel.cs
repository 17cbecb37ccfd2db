/*
 * View model for the rate-picking popup. The constructor subscribes to the order-date stream and
 * keeps its latest value, then builds three commands. Apply passes SelectedRate to the owner's
 * callback, Cancel only closes, and OpenSettings shows the settings window. Each command then
 * closes the popup through CloseView, which the view sets. If CloseView is null, the command still
 * runs but nothing closes. Each time the popup opens, OnViewOpened records the current order date
 * and then calls Load.
 */
using System;
using System.Collections.ObjectModel;
using System.Reactive.Subjects;
using System.Windows;
using System.Windows.Input;
using DynamicData;
using DynamicData.Kernel;
using ReactiveUI;
using ToolUtil;
using ZALDERIX.Data;
using ZALDERIX.Data.Tables.TranscriptRate;
using ZALDERIX.Domain;
using ZALDERIX.UX.TranscriptRates;

namespace ZALDERIX.UX.Edit.Invoices.Common.RateSelector;

public sealed partial class TranscriptRateSelectorPopupViewModel : UXViewModel, ICloseView
{
    private TranscriptRateSelectorItem _selectedRate;
    /// <summary>
    /// The popup's own list. Rates exposes it through a read-only wrapper, so the view sees changes
    /// but cannot edit the list.
    /// </summary>
    private readonly ObservableCollection<TranscriptRateSelectorItem> _rates;
    private bool _showAllRates;
    private readonly DataContextBuilder _dataContextBuilder;
    private readonly IConnectableObservable<DateTime> _orderDateConnectable;
    private IDisposable? _orderDateConnection;
    private DateTime _currentOrderDate;
    private DateTime? _lastKnownOrderDate;

    public TranscriptRateSelectorItem SelectedRate
    {
        get => _selectedRate;
        set => this.RaiseAndSetIfChanged(ref _selectedRate, value);
    }

    public ReadOnlyObservableCollection<TranscriptRateSelectorItem> Rates { get; }

    public bool ShowAllRates
    {
        get => _showAllRates;
        set => this.RaiseAndSetIfChanged(ref _showAllRates, value);
    }

    public ICommand ApplyCommand { get; }
    public ICommand CancelCommand { get; }
    public ICommand OpenSettingsCommand { get; }

    public Action? CloseView { get; set; }

    public TranscriptRateSelectorPopupViewModel(
        DataContextBuilder dataContextBuilder,
        IConnectableObservable<DateTime> orderDate,
        Action<TranscriptRateSelectorItem> onApplyRate)
    {
        _dataContextBuilder = dataContextBuilder;
        _orderDateConnectable = orderDate;
        // A connectable observable sends values only once it is connected. Until then
        // _currentOrderDate stays default(DateTime). The subscription handle is discarded.
        _ = _orderDateConnectable.Subscribe(o => _currentOrderDate = o);

        ApplyCommand = ReactiveCommand.Create(() =>
        {
            // The owner gets the selection before the popup closes, so the owner's state is
            // already updated when the view goes away.
            onApplyRate(SelectedRate);
            CloseView?.Invoke();
        });

        CancelCommand = ReactiveCommand.Create(() => CloseView?.Invoke());
        OpenSettingsCommand = ReactiveCommand.Create(() =>
        {
            TranscriptRateSettingsService.Instance.Show();
            CloseView?.Invoke();
        });

        _rates = new();
        Rates = new ReadOnlyObservableCollection<TranscriptRateSelectorItem>(_rates);
    }

    public void OnViewOpened()
    {
        // On the first open _lastKnownOrderDate is null, so it never equals a DateTime and takes
        // the current date.
        if (_lastKnownOrderDate != _currentOrderDate)
        {
            _lastKnownOrderDate = _currentOrderDate;
        }

        // Runs on every open, whether or not the date changed.
        Load();
    }
}
