/*
 * Lists the expenses, sorted by date, and opens EditExpenses to add or edit one. The list
 * shows one row per expense with its payee's name; the record handed to the editor is the stored
 * expense with its payee.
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
    /// Shows every stored expense in a DataView grid, newest date first, and hands the selected one
    /// to EditExpenses. PopulateView runs after the base load and projects each expense, with its
    /// payee's name, into a flat ExpenseItem inside a single query, then binds the rows as a
    /// sortable list. GetSelectedRecord reads the selected expense again, with its payee, from a
    /// new data context. The Add and Edit overrides call OpenEditForm with the matching entry mode
    /// and caption.
    /// </summary>
    public sealed class BrowseExpenses : BrowseBase
    {
        /// <summary>
        /// DisplayName sets each column header, so CheckNumber shows as Check No.; ExpenseType
        /// holds the enum value itself, not text.
        /// </summary>
        public sealed class ExpenseItem : IIdentifiable
        {
            public int Id { get; set; }
            [DisplayName("Date")] public DateTime ExpenseDate { get; set; }
            [DisplayName("Check No.")] public string CheckNumber { get; set; }
            [DisplayName("Invoice No.")] public string InvoiceNumber { get; set; }
            [DisplayName("Payee")] public string PayeeName { get; set; }
            [DisplayName("Itemize")] public string Itemize { get; set; }
            [DisplayName("Amount")] public decimal Amount { get; set; }
            [DisplayName("Type")] public ExpenseTypeEnum ExpenseType { get; set; }
        }

        public BrowseExpenses(BrowseMode mode, DataContextBuilder dataContextBuilder)
            : base(mode, typeof(EditExpenses), dataContextBuilder)
        {
            Name = nameof(BrowseExpenses);
            Text = "Expenses";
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
            // Reading x.Payee.Name inside Select makes EF Core join the payee table in the same
            // query, so no payee entities are loaded and the context can be disposed right after
            // ToList.
            var items = dataContext.DbContext.Expenses
                .AsNoTracking()
                .OrderByDescending(x => x.ExpenseDate)
                .Select(x => new ExpenseItem
                {
                    Id = x.Id,
                    ExpenseDate = x.ExpenseDate,
                    CheckNumber = x.CheckNumber,
                    InvoiceNumber = x.InvoiceNumber,
                    PayeeName = x.Payee.Name,
                    Itemize = x.Itemize,
                    Amount = x.Amount,
                    ExpenseType = x.ExpenseType
                })
                .ToList();

            DataView.StartRefresh();
            DataView.SetDataSource(new SortableBindingList<ExpenseItem>(items));
            DataView.EndRefresh();
        }

        protected override object GetSelectedRecord()
        {
            var id = DataView.GetSelectedId();
            using var dataContext = DataContextBuilder.GetInstance();
            // Include loads the payee together with the expense. Because AsNoTracking is used and
            // the context is disposed on return, both come back detached from any context.
            return dataContext.DbContext.Expenses
                .AsNoTracking()
                .Include(x => x.Payee)
                .SingleOrDefault(x => x.Id == id);
        }

        protected override void OnAddClick() => OpenEditForm(EntryMode.Add, "Add Expense");

        protected override void OnEditClick() => OpenEditForm(EntryMode.Edit, "Edit Expense");
    }
}
