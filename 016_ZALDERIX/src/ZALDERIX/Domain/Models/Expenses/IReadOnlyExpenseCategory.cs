/*
 * Exposes an expense category for reading only: its name, its place in a tree of one parent and
 * many subcategories, an optional federal line, and which reporting classifications it allows.
 * Most of these are values that can be observed for changes. RequiresDescription and CanHaveItems
 * are plain values.
 */
using System.Reactive;
using DynamicData;

namespace ZALDERIX.Domain.Models.Expenses
{
    /// <summary>An expense category as the expense screens and reports read it, federal or custom.</summary>
    public interface IReadOnlyExpenseCategory : IUnique<int>
    {
        IReadOnlyValueObservable<string> Name { get; }
        IReadOnlyValueObservable<IReadOnlyExpenseCategory> Parent { get; }
        IObservableList<IReadOnlyExpenseCategory> Subcategories { get; }
        IReadOnlyValueObservable<FederalCategoryCode?> FederalCategory { get; }
        IReadOnlyValueObservable<bool> CanBeOfficial { get; }
        IReadOnlyValueObservable<bool> CanBePrivate { get; }
        IReadOnlyValueObservable<bool> CanBeNonReporting { get; }
        bool RequiresDescription { get; }
        bool CanHaveItems { get; }
    }
}
