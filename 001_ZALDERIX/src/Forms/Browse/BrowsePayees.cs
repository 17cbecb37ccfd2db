/*
 * Lists the payees by name and opens EditPayees to add or edit one. In select mode it is the payee
 * picker of EditExpenses: Select hands the chosen payee back through SelectedRecord.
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
    /// Shows every stored payee in a DataView grid, sorted by name. PopulateView runs after the
    /// base load and binds the rows as a sortable list. GetSelectedRecord rereads the chosen payee
    /// by id in a new data context. The Add and Edit overrides go through OpenEditForm, with
    /// EditPayees passed to the base constructor as the edit form type.
    /// </summary>
    public sealed class BrowsePayees : BrowseBase
    {
        public sealed class PayeeItem : IIdentifiable
        {
            public int Id { get; set; }
            [DisplayName("Name")] public string Name { get; set; }
            [DisplayName("City")] public string City { get; set; }
            [DisplayName("State")] public string State { get; set; }
            [DisplayName("Phone")] public string Phone { get; set; }
            [DisplayName("Category")] public string ExpenseCategory { get; set; }
        }

        public BrowsePayees(BrowseMode mode, DataContextBuilder dataContextBuilder)
            : base(mode, typeof(EditPayees), dataContextBuilder)
        {
            Name = nameof(BrowsePayees);
            // Apart from the base constructor, the title is the only place here where the mode
            // matters: Select Payee in select mode, Payees otherwise.
            Text = mode == BrowseMode.Select ? "Select Payee" : "Payees";
            var dataView = new DataView { Dock = DockStyle.Fill, Name = "dataView" };
            tableLayoutPanel.Controls.Add(dataView, 0, 1);
            DataView = dataView;
            InitializeState();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            PopulateView();
        }

        protected override void PopulateView()
        {
            using var dataContext = DataContextBuilder.GetInstance();
            // OrderBy runs in the database. After AsEnumerable, the Select runs in memory, so
            // ExpenseCategory.Name() is called in .NET rather than translated to SQL, and whole
            // payee rows are fetched to feed it.
            var items = dataContext.DbContext.Payees
                .AsNoTracking()
                .OrderBy(x => x.Name)
                .AsEnumerable()
                .Select(x => new PayeeItem
                {
                    Id = x.Id,
                    Name = x.Name,
                    City = x.City,
                    State = x.State,
                    Phone = x.Phone,
                    ExpenseCategory = x.ExpenseCategory.Name()
                })
                .ToList();

            DataView.StartRefresh();
            DataView.SetDataSource(new SortableBindingList<PayeeItem>(items));
            DataView.EndRefresh();
        }

        protected override object GetSelectedRecord()
        {
            var id = DataView.GetSelectedId();
            using var dataContext = DataContextBuilder.GetInstance();
            // Returns null when no payee has the selected id.
            return dataContext.DbContext.Payees
                .AsNoTracking()
                .SingleOrDefault(x => x.Id == id);
        }

        protected override void OnAddClick() => OpenEditForm(EntryMode.Add, "Add Payee");

        protected override void OnEditClick() => OpenEditForm(EntryMode.Edit, "Edit Payee");
    }
}
