/*
 * Models a user-defined expense category that can form a tree: each category holds an observable
 * list of subcategories, and each child records its parent. AddSubcategory and RemoveSubcategory
 * update the list and the child's parent together. The effective federal code falls back from the
 * category's own code to a supplied parent's code, and then to E17.
 */
using System;
using System.Linq;
using System.Reactive;
using DynamicData;
using ZALDERIX.Domain.Reactive;

namespace ZALDERIX.Domain.Models.Expenses {

    public sealed class CustomExpenseCategory : ReactiveDomainModel, IReadOnlyExpenseCategory, IUnique<int> {

        /// <summary>
        /// Backing store for Subcategories; only AddSubcategory and RemoveSubcategory change it,
        /// and each also sets or clears the child's _parent.
        /// </summary>
        readonly ISourceList<IReadOnlyExpenseCategory> _subcategories;

        /// <summary>
        /// Writable parent slot, exposed read-only through Parent; only the parent category's add
        /// and remove methods write it.
        /// </summary>
        readonly IValueObservable<IReadOnlyExpenseCategory> _parent;

        IReadOnlyValueObservable<int> IUnique<int>.Id => Id;

        public IValueObservable<int> Id { get; } = ObservableProperty<int>();

        public IValueObservable<string> Name { get; }

        public IReadOnlyValueObservable<IReadOnlyExpenseCategory> Parent => _parent;

        /// <summary>
        /// These flags are fixed: a custom category allows official, private and non-reporting use,
        /// needs no description and can hold items.
        /// </summary>
        public IReadOnlyValueObservable<bool> CanBeOfficial { get; } = ReadOnlyFacade(true);

        public IReadOnlyValueObservable<bool> CanBePrivate { get; } = ReadOnlyFacade(true);

        public IReadOnlyValueObservable<bool> CanBeNonReporting { get; } = ReadOnlyFacade(true);

        IReadOnlyValueObservable<string> IReadOnlyExpenseCategory.Name => Name;

        public IObservableList<IReadOnlyExpenseCategory> Subcategories => _subcategories;

        IObservableList<IReadOnlyExpenseCategory> IReadOnlyExpenseCategory.Subcategories => Subcategories;

        public IValueObservable<FederalCategoryCode?> FederalCategory { get; }

        IReadOnlyValueObservable<FederalCategoryCode?> IReadOnlyExpenseCategory.FederalCategory => FederalCategory;

        public bool RequiresDescription => false;

        public bool CanHaveItems => true;

        public CustomExpenseCategory(
            string name,
            FederalCategoryCode? federalCategory) {

            Name = ObservableProperty(name, Coercers.TrimString);
            _parent = ObservableProperty<IReadOnlyExpenseCategory>();
            FederalCategory = ObservableProperty(federalCategory);
            _subcategories = new SourceList<IReadOnlyExpenseCategory>();
        }

        public bool AddSubcategory(CustomExpenseCategory child) {

            if (child == null)
                throw new ArgumentNullException(nameof(child));

            // A child that already has a parent, including one already under this category, is
            // refused with false rather than moved.
            if (child.Parent.Value != null)
                return false;

            if (_subcategories.Items.Contains(child))
                return false;

            _subcategories.Add(child);
            child._parent.Value = this;
            return true;
        }

        public bool RemoveSubcategory(CustomExpenseCategory child) {

            if (child == null)
                throw new ArgumentNullException(nameof(child));

            if (!_subcategories.Remove(child))
                return false;

            // The parent is cleared only when the child was in this list, so removing a category
            // held elsewhere leaves its parent alone.
            child._parent.Value = null;
            return true;
        }

        public FederalCategoryCode GetEffectiveFederalCategory(IReadOnlyExpenseCategory parent) {

            // Reads the parent passed in, not Parent: own code null and parent code set yields the
            // parent's code, and neither set yields E17.
            return FederalCategory.Value ?? parent?.FederalCategory?.Value ?? FederalCategoryCode.E17;
        }
    }
}
