/*
 * Holds one federal transcript rate schedule for editing: eighteen decimal rates grouped by
 * turnaround (30, 14, 7 and 3 days, next day, 2 hours), each with Original, Copy1 and Copy2
 * prices, plus three realtime rates tiered by feed count. Load copies a
 * Data.Tables.TranscriptRate.Federal1 record into the properties, converting each stored value
 * with Money.FromDenomination. GetModel builds a fresh record by converting back with
 * Money.FromDecimal and ToDenomination. Every property setter goes through ReactiveUI's
 * RaiseAndSetIfChanged, so bound views are told only about real changes.
 */
#region

using System.ComponentModel.DataAnnotations;
using ReactiveUI;
using ZALDERIX.Domain.Models;

namespace ZALDERIX.UX.TranscriptRates.ViewModels;

#endregion

/// <summary>
/// The two-way mapping lives only in Load and GetModel. A new rate therefore needs a field, a
/// property, a line in Load and a line in GetModel. Without the Load line it keeps its previous
/// value, which starts at 0. Without the GetModel line it is never written to the record.
/// </summary>
public sealed class RateScheduleFederal1ViewModel : UXViewModel, IRateSchedule
{
    #region Private Variables

    /// <summary>
    /// Rates are held here in decimal form. The stored form is whatever Money.ToDenomination
    /// produces, and the two forms meet only in Load and GetModel.
    /// </summary>
    private decimal _rate30DayOriginal;
    private decimal _rate30DayCopy1;
    private decimal _rate30DayCopy2;

    private decimal _rate14DayOriginal;
    private decimal _rate14DayCopy1;
    private decimal _rate14DayCopy2;

    private decimal _rate7DayOriginal;
    private decimal _rate7DayCopy1;
    private decimal _rate7DayCopy2;

    private decimal _rate3DayOriginal;
    private decimal _rate3DayCopy1;
    private decimal _rate3DayCopy2;

    private decimal _rateNextDayOriginal;
    private decimal _rateNextDayCopy1;
    private decimal _rateNextDayCopy2;

    private decimal _rate2HourOriginal;
    private decimal _rate2HourCopy1;
    private decimal _rate2HourCopy2;

    /// <summary>
    /// Realtime rates have no Original/Copy split. Each maps to one Federal1 field of the same
    /// name.
    /// </summary>
    private decimal _rateRealtime1Feed;
    private decimal _rateRealtime2To4Feeds;
    private decimal _rateRealtime5Feeds;

    /// <summary>
    /// Changed only through the private setter, and only Load calls it, so a view can bind to the
    /// flag but cannot edit it.
    /// </summary>
    private bool _isReadOnly;

    #endregion

    #region Constructors and Destructor

    /// <summary>
    /// Every rate stays 0 and IsReadOnly stays false until Load runs.
    /// </summary>
    public RateScheduleFederal1ViewModel()
    {
    }

    /// <summary>
    /// Same as the parameterless constructor followed by Load. Change notifications for values that
    /// differ from 0 or false therefore fire during construction, before any subscriber can be
    /// attached.
    /// </summary>
    public RateScheduleFederal1ViewModel(Data.Tables.TranscriptRate.Federal1 federal1, bool isReadOnly) =>
        Load(federal1, isReadOnly);

    #endregion

    /// <summary>
    /// Each rate property follows this pattern. RaiseAndSetIfChanged compares the new value with
    /// the backing field, stores it and raises PropertyChanged only when it differs; setting 12.50m
    /// twice notifies once. No range check is made, so negative rates are accepted.
    /// </summary>
    public decimal Rate30DayOriginal
    {
        get => _rate30DayOriginal;
        set => this.RaiseAndSetIfChanged(ref _rate30DayOriginal, value);
    }
    
    public decimal Rate30DayCopy1
    {
        get => _rate30DayCopy1;
        set => this.RaiseAndSetIfChanged(ref _rate30DayCopy1, value);
    }
    
    public decimal Rate30DayCopy2
    {
        get => _rate30DayCopy2;
        set => this.RaiseAndSetIfChanged(ref _rate30DayCopy2, value);
    }
    
    public decimal Rate14DayOriginal
    {
        get => _rate14DayOriginal;
        set => this.RaiseAndSetIfChanged(ref _rate14DayOriginal, value);
    }
    
    public decimal Rate14DayCopy1
    {
        get => _rate14DayCopy1;
        set => this.RaiseAndSetIfChanged(ref _rate14DayCopy1, value);
    }
    
    public decimal Rate14DayCopy2
    {
        get => _rate14DayCopy2;
        set => this.RaiseAndSetIfChanged(ref _rate14DayCopy2, value);
    }
    
    public decimal Rate7DayOriginal
    {
        get => _rate7DayOriginal;
        set => this.RaiseAndSetIfChanged(ref _rate7DayOriginal, value);
    }
    
    public decimal Rate7DayCopy1
    {
        get => _rate7DayCopy1;
        set => this.RaiseAndSetIfChanged(ref _rate7DayCopy1, value);
    }
    
    public decimal Rate7DayCopy2
    {
        get => _rate7DayCopy2;
        set => this.RaiseAndSetIfChanged(ref _rate7DayCopy2, value);
    }
    
    public decimal Rate3DayOriginal
    {
        get => _rate3DayOriginal;
        set => this.RaiseAndSetIfChanged(ref _rate3DayOriginal, value);
    }
    
    public decimal Rate3DayCopy1
    {
        get => _rate3DayCopy1;
        set => this.RaiseAndSetIfChanged(ref _rate3DayCopy1, value);
    }
    
    public decimal Rate3DayCopy2
    {
        get => _rate3DayCopy2;
        set => this.RaiseAndSetIfChanged(ref _rate3DayCopy2, value);
    }
    
    public decimal RateNextDayOriginal
    {
        get => _rateNextDayOriginal;
        set => this.RaiseAndSetIfChanged(ref _rateNextDayOriginal, value);
    }
    
    public decimal RateNextDayCopy1
    {
        get => _rateNextDayCopy1;
        set => this.RaiseAndSetIfChanged(ref _rateNextDayCopy1, value);
    }
    
    public decimal RateNextDayCopy2
    {
        get => _rateNextDayCopy2;
        set => this.RaiseAndSetIfChanged(ref _rateNextDayCopy2, value);
    }
    
    public decimal Rate2HourOriginal
    {
        get => _rate2HourOriginal;
        set => this.RaiseAndSetIfChanged(ref _rate2HourOriginal, value);
    }
    
    public decimal Rate2HourCopy1
    {
        get => _rate2HourCopy1;
        set => this.RaiseAndSetIfChanged(ref _rate2HourCopy1, value);
    }
    
    public decimal Rate2HourCopy2
    {
        get => _rate2HourCopy2;
        set => this.RaiseAndSetIfChanged(ref _rate2HourCopy2, value);
    }
    
    public decimal RateRealtime1Feed
    {
        get => _rateRealtime1Feed;
        set => this.RaiseAndSetIfChanged(ref _rateRealtime1Feed, value);
    }
    
    public decimal RateRealtime2To4Feeds
    {
        get => _rateRealtime2To4Feeds;
        set => this.RaiseAndSetIfChanged(ref _rateRealtime2To4Feeds, value);
    }
    
    public decimal RateRealtime5Feeds
    {
        get => _rateRealtime5Feeds;
        set => this.RaiseAndSetIfChanged(ref _rateRealtime5Feeds, value);
    }

    public bool IsReadOnly { get => _isReadOnly; private set => this.RaiseAndSetIfChanged(ref _isReadOnly, value); }

    #region Methods

    /// <summary>
    /// Overwrites the read-only flag and all 21 rates from a stored record. IsReadOnly is assigned
    /// before the rates, so its notification is raised first. A null federal1 throws
    /// NullReferenceException on the first rate read, after IsReadOnly has already changed, which
    /// leaves the object partly updated.
    /// </summary>
    public void Load(Data.Tables.TranscriptRate.Federal1 federal1, bool isReadOnly)
    {
        IsReadOnly = isReadOnly;
        // The mapping is one-to-one by name: each property reads the Federal1 property of the same
        // name through Money.FromDenomination.
        Rate30DayOriginal = Money.FromDenomination(federal1.Rate30DayOriginal);
        Rate30DayCopy1 = Money.FromDenomination(federal1.Rate30DayCopy1);
        Rate30DayCopy2 = Money.FromDenomination(federal1.Rate30DayCopy2);
        Rate14DayOriginal = Money.FromDenomination(federal1.Rate14DayOriginal);
        Rate14DayCopy1 = Money.FromDenomination(federal1.Rate14DayCopy1);
        Rate14DayCopy2 = Money.FromDenomination(federal1.Rate14DayCopy2);
        Rate7DayOriginal = Money.FromDenomination(federal1.Rate7DayOriginal);
        Rate7DayCopy1 = Money.FromDenomination(federal1.Rate7DayCopy1);
        Rate7DayCopy2 = Money.FromDenomination(federal1.Rate7DayCopy2);
        Rate3DayOriginal = Money.FromDenomination(federal1.Rate3DayOriginal);
        Rate3DayCopy1 = Money.FromDenomination(federal1.Rate3DayCopy1);
        Rate3DayCopy2 = Money.FromDenomination(federal1.Rate3DayCopy2);
        RateNextDayOriginal = Money.FromDenomination(federal1.RateNextDayOriginal);
        RateNextDayCopy1 = Money.FromDenomination(federal1.RateNextDayCopy1);
        RateNextDayCopy2 = Money.FromDenomination(federal1.RateNextDayCopy2);
        Rate2HourOriginal = Money.FromDenomination(federal1.Rate2HourOriginal);
        Rate2HourCopy1 = Money.FromDenomination(federal1.Rate2HourCopy1);
        Rate2HourCopy2 = Money.FromDenomination(federal1.Rate2HourCopy2);
        RateRealtime1Feed = Money.FromDenomination(federal1.RateRealtime1Feed);
        RateRealtime2To4Feeds = Money.FromDenomination(federal1.RateRealtime2To4Feeds);
        RateRealtime5Feeds = Money.FromDenomination(federal1.RateRealtime5Feeds);
    }

    /// <summary>
    /// Builds a new Federal1 instead of updating the record given to Load. Only these 21 rate
    /// properties are set, and any other property of the record keeps its default. Each decimal
    /// goes through Money.FromDecimal, then ToDenomination, and the result is cast to int with an
    /// explicit cast before it is assigned.
    /// </summary>
    public Data.Tables.TranscriptRate.Federal1 GetModel() =>
        new()
        {
            Rate30DayOriginal = (int) Money.FromDecimal(Rate30DayOriginal).ToDenomination(),
            Rate30DayCopy1 = (int) Money.FromDecimal(Rate30DayCopy1).ToDenomination(),
            Rate30DayCopy2 = (int) Money.FromDecimal(Rate30DayCopy2).ToDenomination(),
            Rate14DayOriginal = (int) Money.FromDecimal(Rate14DayOriginal).ToDenomination(),
            Rate14DayCopy1 = (int) Money.FromDecimal(Rate14DayCopy1).ToDenomination(),
            Rate14DayCopy2 = (int) Money.FromDecimal(Rate14DayCopy2).ToDenomination(),
            Rate7DayOriginal = (int) Money.FromDecimal(Rate7DayOriginal).ToDenomination(),
            Rate7DayCopy1 = (int) Money.FromDecimal(Rate7DayCopy1).ToDenomination(),
            Rate7DayCopy2 = (int) Money.FromDecimal(Rate7DayCopy2).ToDenomination(),
            Rate3DayOriginal = (int) Money.FromDecimal(Rate3DayOriginal).ToDenomination(),
            Rate3DayCopy1 = (int) Money.FromDecimal(Rate3DayCopy1).ToDenomination(),
            Rate3DayCopy2 = (int) Money.FromDecimal(Rate3DayCopy2).ToDenomination(),
            RateNextDayOriginal = (int) Money.FromDecimal(RateNextDayOriginal).ToDenomination(),
            RateNextDayCopy1 = (int) Money.FromDecimal(RateNextDayCopy1).ToDenomination(),
            RateNextDayCopy2 = (int) Money.FromDecimal(RateNextDayCopy2).ToDenomination(),
            Rate2HourOriginal = (int) Money.FromDecimal(Rate2HourOriginal).ToDenomination(),
            Rate2HourCopy1 = (int) Money.FromDecimal(Rate2HourCopy1).ToDenomination(),
            Rate2HourCopy2 = (int) Money.FromDecimal(Rate2HourCopy2).ToDenomination(),
            RateRealtime1Feed = (int) Money.FromDecimal(RateRealtime1Feed).ToDenomination(),
            RateRealtime2To4Feeds = (int) Money.FromDecimal(RateRealtime2To4Feeds).ToDenomination(),
            RateRealtime5Feeds = (int) Money.FromDecimal(RateRealtime5Feeds).ToDenomination()
        };

    #endregion
}
