/*
 * Lists the depreciation items, sorted by year, and opens EditDepreciationItems to
 * add or edit one.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Microsoft.EntityFrameworkCore;
using ZALDERIX.Data;
using ZALDERIX.Data.Tables;
using ZALDERIX.Forms.CustomControls;
using ZALDERIX.Forms.Edit;

namespace ZALDERIX.Forms.Browse
{
    /// <summary>
    /// Shows every stored depreciation item as a row in a DataView grid and hands the selected item
    /// to the edit form. PopulateView runs once the form has loaded. It reads the items without
    /// change tracking, newest year first, into flat DepreciationRow objects and binds them as a
    /// sortable list. GetSelectedRecord fetches the item whose id the grid has selected, using a
    /// new, short-lived data context. The Add and Edit overrides pass OpenEditForm an entry mode
    /// and a caption, and EditDepreciationItems is given to the base constructor as the edit form
    /// type.
    /// </summary>
    public sealed class BrowseDepreciationItems : BrowseBase
    {
        /// <summary>
        /// One grid row per item. Each DisplayName becomes the header of its column, so
        /// DepreciationYear shows as Year, while Id has no attribute and keeps its own name.
        /// </summary>
        public sealed class DepreciationRow : IIdentifiable
        {
            public int Id { get; set; }
            [DisplayName("Year")] public int DepreciationYear { get; set; }
            [DisplayName("Description")] public string PropertyDescription { get; set; }
            [DisplayName("Acquired")] public DateTime AcquiredDate { get; set; }
            [DisplayName("Cost")] public decimal Cost { get; set; }
            [DisplayName("Method")] public string Method { get; set; }
            [DisplayName("Rate")] public decimal Rate { get; set; }
            [DisplayName("Amount")] public decimal Amount { get; set; }
        }

        public BrowseDepreciationItems(BrowseMode mode, DataContextBuilder dataContextBuilder)
            : base(mode, typeof(EditDepreciationItems), dataContextBuilder)
        {
            Name = nameof(BrowseDepreciationItems);
            Text = "Depreciation";
            var dataView = new DataView { Dock = DockStyle.Fill, Name = "dataView" };
            tableLayoutPanel.Controls.Add(dataView, 0, 1);
            DataView = dataView;
            InitializeState();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The list is read after the base load has run, not in the constructor.
            PopulateView();
        }

        protected override void PopulateView()
        {
            // The context is disposed when the method returns, but ToList runs the query before
            // that, so the rows are new objects with no link to it.
            using var dataContext = DataContextBuilder.GetInstance();
            var items = dataContext.DbContext.DepreciationItems
                .AsNoTracking()
                .OrderByDescending(x => x.DepreciationYear)
                .Select(x => new DepreciationRow
                {
                    Id = x.Id,
                    DepreciationYear = x.DepreciationYear,
                    PropertyDescription = x.PropertyDescription,
                    AcquiredDate = x.AcquiredDate,
                    Cost = x.Cost,
                    Method = x.Method,
                    Rate = x.Rate,
                    Amount = x.Amount
                })
                .ToList();

            DataView.StartRefresh();
            // Rows start in year-descending order, and items that share a year are in no set order
            // until a header click sorts them.
            DataView.SetDataSource(new SortableBindingList<DepreciationRow>(items));
            DataView.EndRefresh();
        }

        protected override object GetSelectedRecord()
        {
            var id = DataView.GetSelectedId();
            using var dataContext = DataContextBuilder.GetInstance();
            // Returns null when no item has the selected id, for example one removed since the
            // list was read.
            return dataContext.DbContext.DepreciationItems
                .AsNoTracking()
                .SingleOrDefault(x => x.Id == id);
        }

        protected override void OnAddClick() => OpenEditForm(EntryMode.Add, "Add Depreciation Item");

        protected override void OnEditClick() => OpenEditForm(EntryMode.Edit, "Edit Depreciation Item");
    }
}
