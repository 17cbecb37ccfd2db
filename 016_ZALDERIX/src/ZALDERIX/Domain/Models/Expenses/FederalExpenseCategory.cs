using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using DynamicData;
using ZALDERIX.Domain.Constants;
using ZALDERIX.Domain.Extensions;
using ZALDERIX.Domain.ViewModels;

namespace ZALDERIX.Domain.Models.Expenses
{
    /// <summary>Provides federal reimbursement category codes / groups.</summary>
    public sealed class FederalExpenseCategory : ReactiveDomainModel, IReadOnlyExpenseCategory, IUnique<int>
    {
        #region Fields

        readonly IValueObservable<IReadOnlyExpenseCategory> _parent;

        #endregion

        #region Static

        /// <summary>Gets all of the categories and their subcategories.</summary>
        public static IEnumerable<FederalExpenseCategory> Categories { get; }

        static FederalExpenseCategory()
        {
            var allCategories = new List<FederalExpenseCategory>();

            // Group the codes...
            foreach (var grouped in FederalCategoryCodeExtensions.Categories.GroupBy(kv => kv.Value.Group))
            {
                var categories = grouped.Select(g => new FederalExpenseCategory(g.Key)).ToList();

                // Add the top-level, non-special items...
                if (grouped.Key == FederalCategoryCodeGroup.None)
                    allCategories.AddRange(categories);
                else
                {
                    var groupAttribute = FederalCategoryCodeGroupExtensions.CategoryGroups[grouped.Key];

                    allCategories.Add(new FederalExpenseCategory(groupAttribute.Name, groupAttribute.Code, categories));

                }
            }

            Categories = new ReadOnlyCollection<FederalExpenseCategory>(allCategories);
        }

        #endregion

        #region Instance

        IReadOnlyValueObservable<int> IUnique<int>.Id => Id;
        /// <summary>Gets the unique ID for the category.</summary>
        public IValueObservable<int> Id { get; } = ReactiveDomainModel.ObservableProperty<int>();

        /// <summary>Gets the name of the category.</summary>
        public IReadOnlyValueObservable<string> Name { get; }

        /// <summary>The code for this category, if any.</summary>
        public IReadOnlyValueObservable<string> ShortCode { get; }

        /// <summary>Gets the parent category.</summary>
        public IReadOnlyValueObservable<IReadOnlyExpenseCategory> Parent => _parent;



        /// <summary>Gets the subcategories (if any) of the category.</summary>
        public IObservableList<IReadOnlyExpenseCategory> Subcategories { get; }

        /// <summary>The federal category this code represents (if any).</summary>
        public IReadOnlyValueObservable<FederalCategoryCode?> FederalCategory { get; }

        /// <summary>Gets a value indicating whether or not this category can have items underneath.</summary>
        /// <remarks>This means this category must be a bottom-level, non-grouping category.</remarks>
        public bool CanHaveItems { get; }

        /// <summary>Gets a value indicating whether or not you can designated an item in this category as official.</summary>
        public IReadOnlyValueObservable<bool> CanBeOfficial { get; }

        /// <summary>Gets a value indicating whether or not you can designate an item in this category as private.</summary>
        public IReadOnlyValueObservable<bool> CanBePrivate { get; }

        /// <summary>Gets a value indicating whether or not items in this category require a description.</summary>
        public bool RequiresDescription { get; }

        /// <summary>Gets a value indicating whether or not you can designate an item in this category as non-reporting.</summary>
        public IReadOnlyValueObservable<bool> CanBeNonReporting { get; } = ReactiveDomainModel.ReadOnlyFacade(false);

        private FederalExpenseCategory()
        {
            _parent = ReactiveDomainModel.ObservableProperty<IReadOnlyExpenseCategory>();
        }

        private FederalExpenseCategory(FederalCategoryCode federalCategory) : this()
        {
            var attrib = federalCategory.GetAttribute();

            Name = ReactiveDomainModel.ReadOnlyFacade(attrib.Description);
            this.ShortCode = ReactiveDomainModel.ReadOnlyFacade(attrib.Code);
            this.FederalCategory = ReactiveDomainModel.ReadOnlyFacade<FederalCategoryCode?>(federalCategory);

            this.CanHaveItems = true;
            this.CanBeOfficial = ReactiveDomainModel.ReadOnlyFacade(attrib.AllowOfficial);
            this.CanBePrivate = ReactiveDomainModel.ReadOnlyFacade(attrib.AllowPrivate);
            this.RequiresDescription = attrib.RequiresDescription;

            this.Subcategories = new SourceList<IReadOnlyExpenseCategory>().AsObservableList();

            
        }

        private FederalExpenseCategory(string name, string shortCode, IEnumerable<FederalExpenseCategory> categories) : this()
        {
            if (categories == null)
                throw new System.ArgumentNullException(nameof(categories));

            Name = ReactiveDomainModel.ReadOnlyFacade(name?.Trim());
            this.ShortCode = ReactiveDomainModel.ReadOnlyFacade(shortCode?.Trim());
            this.FederalCategory = ReactiveDomainModel.ReadOnlyFacade<FederalCategoryCode?>(null);

            this.CanHaveItems = false;
            this.CanBeOfficial = ReactiveDomainModel.ReadOnlyFacade(false);
            this.CanBePrivate = ReactiveDomainModel.ReadOnlyFacade(false);

            this.Subcategories = new SourceList<IReadOnlyExpenseCategory>().With(categories).AsObservableList();

            foreach (var category in categories)
                category._parent.Value = this;
        }

        #endregion

    }
}
