/*
 * A Windows Forms editor for one Expense record, built on EditBase. The constructor picks or
 * builds the record, copies its values into the controls with LoadFields, then registers those
 * controls with Deltafyer so later edits can be detected. The payee is chosen in a separate
 * BrowsePayees window and held in Payee until SaveFields writes its id back. On closing, a changed
 * payee id or a Deltafyer change triggers a discard prompt.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.EntityFrameworkCore;

using ZALDERIX.Data;
using ZALDERIX.Data.Tables;
using ZALDERIX.Forms.Browse;

namespace ZALDERIX.Forms.Edit
{
    public sealed class EditExpenses : EditBase
    {
        /// <summary>
        /// Payee id captured when the watchlist is built, null when no payee was set; compared on
        /// closing because Deltafyer does not watch Payee.
        /// </summary>
        private int? _originalPayeeId;

        #region Properties

        /// <summary>
        /// Typed view over the base Record, so reads and writes go through the same stored object.
        /// </summary>
        private Expense Expense
        {
            get => (Expense)Record;
            set => Record = value;
        }

        /// <summary>
        /// Payee shown on the form; it can differ from Expense.Payee until SaveFields copies its id
        /// into the record.
        /// </summary>
        private Payee? Payee { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Read-only form with a blank Expense; unlike the other constructor it neither loads
        /// fields nor builds the Deltafyer watchlist.
        /// </summary>
        public EditExpenses()
        : base(EntryMode.Readonly, "EditExpenses", null)
        {
            InitializeState();

            Expense = new Expense();
            Payee = Expense.Payee;
        }

        public EditExpenses(EntryMode mode, ref object expense, string caption, Icon icon)
        : base(mode, ref expense, caption, icon)
        {
            InitializeState();

            // When mode is not the enum's zero value, the passed object becomes the record, or a
            // new Expense when null; the zero mode instead starts a fresh record from selected
            // values, leaving ExpenseDate and other fields at their defaults.
            if(mode != default(EntryMode))
                Expense = (Expense)expense ?? new Expense();
            else
            {
                if(expense == null)
                    Expense = new Expense();
                else
                {
                    // Preserve only a select number of properties. Otherwise,
                    // the underlying DataContext might start tracking changes
                    // related to the data being donated in the constructor.
                    Expense orig = (Expense)expense;
                    Expense = new()
                    {
                        CheckNumber = orig.CheckNumber,
                        InvoiceNumber = orig.InvoiceNumber,
                        Itemize = orig.Itemize,
                        Amount = orig.Amount,
                        ExpenseType = orig.ExpenseType,
                        PayeeId = orig.PayeeId,
                        Payee = orig.Payee
                    };
                }
            }

            // Must precede LoadFields, which reads Payee to fill the payee boxes and to enable
            // Save.
            Payee = Expense.Payee;

            LoadFields();
            // Runs after LoadFields so the watched controls already hold the record's values.
            AddToDeltafyer();
        }
        #endregion

        private void InitializeState()
        {
            InitializeComponent();

            // Focusing the pick button with no payee set opens the picker at once, for example
            // when tabbing into it on a new expense.
            buttonPickPayee.GotFocus += (object o, System.EventArgs e) =>
            {
                if(Payee is null)
                    buttonPickPayee.PerformClick();
            };
        }

        #region Overridden Methods

        protected override void LoadFields()
        {
            dateTimePickerDate.Value = Expense.ExpenseDate;
            textBoxCheckNo.Text = Expense.CheckNumber;
            textBoxInvoiceNo.Text = Expense.InvoiceNumber;

            PopulatePayeeFields();

            textBoxItemize.Text = Expense.Itemize;
            decimalTextBoxAmount.Value = Expense.Amount;

            if(Expense.ExpenseType == ExpenseTypeEnum.Official)
                radioButtonOfficial.Checked = true;
            else
                radioButtonPrivate.Checked = true;

            // Save stays disabled until a payee exists, because SaveFields reads Payee.Id.
            buttonSave.Enabled = Payee is not null;
        }

        private void PopulatePayeeFields()
        {
            textBoxPayeeName.Text = Payee?.Name;
            // With no payee, category and description boxes are blanked rather than looked up.
            textBoxCategory.Text = Payee is null ? null : ExpenseCategory.Name(Payee.ExpenseCategory);
            textBoxDescription.Text = Payee is null ? null : ExpenseCategory.Description(Payee.ExpenseCategory);

        }

        protected override void AddToDeltafyer()
        {
            // Each constant equals its own name, for example Text holds "Text", giving the watched
            // property name for AddControl.
            const string Text = nameof(Text);
            const string Value = nameof(Value);
            const string Checked = nameof(Checked);

            Deltafyer.AddControl(dateTimePickerDate, Value);
            Deltafyer.AddControl(textBoxCheckNo, Text);
            Deltafyer.AddControl(textBoxInvoiceNo, Text);

            // Careful: we don't directly watch the Payee,
            // which is a navigation property off the Expense object,
            // we instead watch its Id value.
            _originalPayeeId = Payee?.Id;

            Deltafyer.AddControl(textBoxItemize, Text);
            Deltafyer.AddControl(decimalTextBoxAmount, Value);

            // This is the same pattern as all the other objects,
            // for consistency, but it's overkill here. Don't
            // watch what you don't need to. The obvious
            // fieldset is 'ExpenseType', which is what
            // radioButtonOfficial and radioButtonPrivate
            // actually get to.
            Deltafyer.AddControl(radioButtonOfficial, Checked);
            Deltafyer.AddControl(radioButtonPrivate, Checked);

            // Called after every AddControl so the watchlist is complete before any Compare.
            Deltafyer.FinalizeWatchlist();
        }

        protected override void SaveFields()
        {
            Expense.ExpenseDate = dateTimePickerDate.Value;
            Expense.CheckNumber = textBoxCheckNo.Text;
            Expense.InvoiceNumber = textBoxInvoiceNo.Text;

            // Only the key carries the link; the navigation property is cleared so the record
            // keeps no reference to the Payee object taken from the picker.
            Expense.PayeeId = Payee.Id;
            Expense.Payee = null;

            Expense.Itemize = textBoxItemize.Text;
            Expense.Amount = decimalTextBoxAmount.Value;

            // Any state other than Official checked saves as Private.
            Expense.ExpenseType = radioButtonOfficial.Checked ? ExpenseTypeEnum.Official : ExpenseTypeEnum.Private;
        }

        #endregion

        #region Customized controls

        private void buttonPickPayee_Click(object sender, EventArgs e)
        {
            // The picker is shown modeless, so the form's own buttons are disabled until
            // OnPickPayeeClose re-enables them.
            BrowsePayees dlg = new(BrowseMode.Select, DataContextBuilder)
            {
                Owner = this
            };
            dlg.FormClosed += OnPickPayeeClose;

            buttonPickPayee.Enabled = false;
            buttonSave.Enabled = false;
            buttonCancel.Enabled = false;

            dlg.Show();
        }

        private void OnPickPayeeClose(object sender, FormClosedEventArgs e)
        {
            BrowsePayees dlg = (BrowsePayees)sender;
            // Any result other than OK keeps the previous payee and its displayed fields.
            if(dlg.DialogResult == DialogResult.OK)
            {
               Payee = (Payee)dlg.SelectedRecord;
               PopulatePayeeFields();
            }

            buttonPickPayee.Enabled = true;
            buttonCancel.Enabled = true;
            // Save returns only if a payee is now set, matching the rule in LoadFields.
            buttonSave.Enabled = Payee is not null;

            // Brings this form back to the front after the picker closes.
            Activate();
        }

        #endregion

        #region Overridden Event Handlers

        protected override void OnFormClosingEventHandler(
            object sender, FormClosingEventArgs args)
        {
            // Compare original Payee with its current state,
            // but deltafyer can't see that, because it's
            // a navigation property. We'll need to sort
            // out the changed ids on our own.
            int? id = null;
            if(Payee is not null) id = Payee.Id;

            // Example: loaded with no payee (null) and then payee 7 picked, 7 differs from null,
            // so the form counts as changed even if Deltafyer.Compare reports nothing.
            if(_originalPayeeId != id
               || Deltafyer.Compare())
            {
                // The prompt appears only for editable modes closing with Cancel; answering Cancel
                // in the message box keeps the form open.
                if((Mode != EntryMode.Readonly)
                   && (DialogResult == DialogResult.Cancel)
                   && (MessageBox.Show(
                       "Are you sure you want to discard your changes?",
                       Caption, MessageBoxButtons.OKCancel,
                       MessageBoxIcon.Warning) == DialogResult.Cancel))
                {
                    args.Cancel = true;
                }
            }
        }
        #endregion

        #region Windows Form Designer generated code

        private System.Windows.Forms.Label labelDate;
        private System.Windows.Forms.DateTimePicker dateTimePickerDate;
        private System.Windows.Forms.Label labelCheckNo;
        private System.Windows.Forms.TextBox textBoxCheckNo;
        private System.Windows.Forms.Label labelInvoiceNo;
        private System.Windows.Forms.TextBox textBoxInvoiceNo;
        private System.Windows.Forms.GroupBox groupBoxPayee;
        private System.Windows.Forms.Label labelPayeeName;
        private System.Windows.Forms.TextBox textBoxPayeeName;
        private System.Windows.Forms.TextBox textBoxCategory;
        private System.Windows.Forms.Label labelCategory;
        private System.Windows.Forms.TextBox textBoxDescription;
        private System.Windows.Forms.Label labelDescription;
        private System.Windows.Forms.Button buttonPickPayee;
        private System.Windows.Forms.Label labelItemize;
        private System.Windows.Forms.TextBox textBoxItemize;
        private System.Windows.Forms.Label labelAmount;
        private System.Windows.Forms.RadioButton radioButtonOfficial;
        private System.Windows.Forms.RadioButton radioButtonPrivate;
        private System.Windows.Forms.GroupBox groupBoxType;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Created with the components container, so it is disposed together with it in Dispose.
        /// </summary>
        private CustomControls.DecimalTextBox decimalTextBoxAmount;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container only when called with disposing true, then lets the
            // base form release its own resources.
            if(disposing
               && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            labelDate = new System.Windows.Forms.Label();
            dateTimePickerDate = new System.Windows.Forms.DateTimePicker();
            labelCheckNo = new System.Windows.Forms.Label();
            textBoxCheckNo = new System.Windows.Forms.TextBox();
            labelInvoiceNo = new System.Windows.Forms.Label();
            textBoxInvoiceNo = new System.Windows.Forms.TextBox();
            groupBoxPayee = new System.Windows.Forms.GroupBox();
            buttonPickPayee = new System.Windows.Forms.Button();
            textBoxDescription = new System.Windows.Forms.TextBox();
            labelDescription = new System.Windows.Forms.Label();
            textBoxCategory = new System.Windows.Forms.TextBox();
            labelCategory = new System.Windows.Forms.Label();
            textBoxPayeeName = new System.Windows.Forms.TextBox();
            labelPayeeName = new System.Windows.Forms.Label();
            labelItemize = new System.Windows.Forms.Label();
            textBoxItemize = new System.Windows.Forms.TextBox();
            labelAmount = new System.Windows.Forms.Label();
            radioButtonOfficial = new System.Windows.Forms.RadioButton();
            radioButtonPrivate = new System.Windows.Forms.RadioButton();
            groupBoxType = new System.Windows.Forms.GroupBox();
            decimalTextBoxAmount = new CustomControls.DecimalTextBox(components);
            groupBoxPayee.SuspendLayout();
            groupBoxType.SuspendLayout();
            SuspendLayout();
            // 
            // buttonCancel
            // 
            buttonCancel.Location = new System.Drawing.Point(283, 270);
            buttonCancel.TabIndex = 13;
            // 
            // buttonSave
            // 
            buttonSave.Location = new System.Drawing.Point(202, 270);
            buttonSave.TabIndex = 12;
            // 
            // labelDate
            // 
            labelDate.AutoSize = true;
            labelDate.Location = new System.Drawing.Point(12, 15);
            labelDate.Name = "labelDate";
            labelDate.Size = new System.Drawing.Size(33, 13);
            labelDate.TabIndex = 0;
            labelDate.Text = "&Date:";
            // 
            // dateTimePickerDate
            // 
            dateTimePickerDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            dateTimePickerDate.Location = new System.Drawing.Point(83, 12);
            dateTimePickerDate.Name = "dateTimePickerDate";
            dateTimePickerDate.Size = new System.Drawing.Size(100, 20);
            dateTimePickerDate.TabIndex = 1;
            // 
            // labelCheckNo
            // 
            labelCheckNo.AutoSize = true;
            labelCheckNo.Location = new System.Drawing.Point(189, 15);
            labelCheckNo.Name = "labelCheckNo";
            labelCheckNo.Size = new System.Drawing.Size(61, 13);
            labelCheckNo.TabIndex = 2;
            labelCheckNo.Text = "&Check No.:";
            // 
            // textBoxCheckNo
            // 
            textBoxCheckNo.Location = new System.Drawing.Point(256, 12);
            textBoxCheckNo.Name = "textBoxCheckNo";
            textBoxCheckNo.Size = new System.Drawing.Size(100, 20);
            textBoxCheckNo.TabIndex = 3;
            // 
            // labelInvoiceNo
            // 
            labelInvoiceNo.AutoSize = true;
            labelInvoiceNo.Location = new System.Drawing.Point(12, 41);
            labelInvoiceNo.Name = "labelInvoiceNo";
            labelInvoiceNo.Size = new System.Drawing.Size(65, 13);
            labelInvoiceNo.TabIndex = 4;
            labelInvoiceNo.Text = "&Invoice No.:";
            // 
            // textBoxInvoiceNo
            // 
            textBoxInvoiceNo.Location = new System.Drawing.Point(83, 38);
            textBoxInvoiceNo.Name = "textBoxInvoiceNo";
            textBoxInvoiceNo.Size = new System.Drawing.Size(100, 20);
            textBoxInvoiceNo.TabIndex = 5;
            // 
            // groupBoxPayee
            // 
            groupBoxPayee.Controls.Add(buttonPickPayee);
            groupBoxPayee.Controls.Add(textBoxDescription);
            groupBoxPayee.Controls.Add(labelDescription);
            groupBoxPayee.Controls.Add(textBoxCategory);
            groupBoxPayee.Controls.Add(labelCategory);
            groupBoxPayee.Controls.Add(textBoxPayeeName);
            groupBoxPayee.Controls.Add(labelPayeeName);
            groupBoxPayee.Location = new System.Drawing.Point(15, 64);
            groupBoxPayee.Name = "groupBoxPayee";
            groupBoxPayee.Size = new System.Drawing.Size(341, 129);
            groupBoxPayee.TabIndex = 6;
            groupBoxPayee.TabStop = false;
            groupBoxPayee.Text = "Payee";
            // 
            // buttonPickPayee
            // 
            buttonPickPayee.Location = new System.Drawing.Point(241, 98);
            buttonPickPayee.Name = "buttonPickPayee";
            buttonPickPayee.Size = new System.Drawing.Size(94, 23);
            buttonPickPayee.TabIndex = 6;
            buttonPickPayee.Text = "Pick &Payee...";
            buttonPickPayee.UseVisualStyleBackColor = true;
            buttonPickPayee.Click += buttonPickPayee_Click;
            // 
            // textBoxDescription
            // 
            textBoxDescription.BorderStyle = System.Windows.Forms.BorderStyle.None;
            textBoxDescription.Location = new System.Drawing.Point(75, 60);
            textBoxDescription.Multiline = true;
            textBoxDescription.Name = "textBoxDescription";
            textBoxDescription.ReadOnly = true;
            textBoxDescription.Size = new System.Drawing.Size(260, 32);
            textBoxDescription.TabIndex = 5;
            textBoxDescription.TabStop = false;
            // 
            // labelDescription
            // 
            labelDescription.AutoSize = true;
            labelDescription.Location = new System.Drawing.Point(6, 60);
            labelDescription.Name = "labelDescription";
            labelDescription.Size = new System.Drawing.Size(63, 13);
            labelDescription.TabIndex = 4;
            labelDescription.Text = "Description:";
            // 
            // textBoxCategory
            // 
            textBoxCategory.BorderStyle = System.Windows.Forms.BorderStyle.None;
            textBoxCategory.Location = new System.Drawing.Point(75, 41);
            textBoxCategory.Name = "textBoxCategory";
            textBoxCategory.ReadOnly = true;
            textBoxCategory.Size = new System.Drawing.Size(260, 13);
            textBoxCategory.TabIndex = 3;
            textBoxCategory.TabStop = false;
            // 
            // labelCategory
            // 
            labelCategory.AutoSize = true;
            labelCategory.Location = new System.Drawing.Point(6, 41);
            labelCategory.Name = "labelCategory";
            labelCategory.Size = new System.Drawing.Size(52, 13);
            labelCategory.TabIndex = 2;
            labelCategory.Text = "Category:";
            // 
            // textBoxPayeeName
            // 
            textBoxPayeeName.BorderStyle = System.Windows.Forms.BorderStyle.None;
            textBoxPayeeName.Location = new System.Drawing.Point(75, 22);
            textBoxPayeeName.Name = "textBoxPayeeName";
            textBoxPayeeName.ReadOnly = true;
            textBoxPayeeName.Size = new System.Drawing.Size(260, 13);
            textBoxPayeeName.TabIndex = 1;
            textBoxPayeeName.TabStop = false;
            // 
            // labelPayeeName
            // 
            labelPayeeName.AutoSize = true;
            labelPayeeName.Location = new System.Drawing.Point(6, 22);
            labelPayeeName.Name = "labelPayeeName";
            labelPayeeName.Size = new System.Drawing.Size(38, 13);
            labelPayeeName.TabIndex = 0;
            labelPayeeName.Text = "Name:";
            // 
            // labelItemize
            // 
            labelItemize.AutoSize = true;
            labelItemize.Location = new System.Drawing.Point(12, 202);
            labelItemize.Name = "labelItemize";
            labelItemize.Size = new System.Drawing.Size(43, 13);
            labelItemize.TabIndex = 7;
            labelItemize.Text = "&Itemize:";
            // 
            // textBoxItemize
            // 
            textBoxItemize.Location = new System.Drawing.Point(83, 199);
            textBoxItemize.Name = "textBoxItemize";
            textBoxItemize.Size = new System.Drawing.Size(273, 20);
            textBoxItemize.TabIndex = 8;
            // 
            // labelAmount
            // 
            labelAmount.AutoSize = true;
            labelAmount.Location = new System.Drawing.Point(12, 228);
            labelAmount.Name = "labelAmount";
            labelAmount.Size = new System.Drawing.Size(46, 13);
            labelAmount.TabIndex = 9;
            labelAmount.Text = "&Amount:";
            // 
            // radioButtonOfficial
            // 
            radioButtonOfficial.AutoSize = true;
            radioButtonOfficial.Location = new System.Drawing.Point(6, 19);
            radioButtonOfficial.Name = "radioButtonOfficial";
            radioButtonOfficial.Size = new System.Drawing.Size(57, 17);
            radioButtonOfficial.TabIndex = 0;
            radioButtonOfficial.TabStop = true;
            radioButtonOfficial.Text = "Official";
            radioButtonOfficial.UseVisualStyleBackColor = true;
            // 
            // radioButtonPrivate
            // 
            radioButtonPrivate.AutoSize = true;
            radioButtonPrivate.Location = new System.Drawing.Point(69, 19);
            radioButtonPrivate.Name = "radioButtonPrivate";
            radioButtonPrivate.Size = new System.Drawing.Size(58, 17);
            radioButtonPrivate.TabIndex = 1;
            radioButtonPrivate.TabStop = true;
            radioButtonPrivate.Text = "Private";
            radioButtonPrivate.UseVisualStyleBackColor = true;
            // 
            // groupBoxType
            // 
            groupBoxType.Controls.Add(radioButtonPrivate);
            groupBoxType.Controls.Add(radioButtonOfficial);
            groupBoxType.Location = new System.Drawing.Point(15, 251);
            groupBoxType.Name = "groupBoxType";
            groupBoxType.Size = new System.Drawing.Size(131, 42);
            groupBoxType.TabIndex = 11;
            groupBoxType.TabStop = false;
            groupBoxType.Text = "&Type";
            // 
            // decimalTextBoxAmount
            // 
            decimalTextBoxAmount.EmptyIfZero = false;
            decimalTextBoxAmount.Format = "F2";
            decimalTextBoxAmount.Location = new System.Drawing.Point(83, 225);
            decimalTextBoxAmount.Name = "decimalTextBoxAmount";
            decimalTextBoxAmount.Size = new System.Drawing.Size(63, 20);
            decimalTextBoxAmount.TabIndex = 10;
            decimalTextBoxAmount.Text = "0.00";
            decimalTextBoxAmount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            decimalTextBoxAmount.Value = new decimal(new int[] { 0, 0, 0, 131072 });
            // 
            // EditExpenses
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(371, 306);
            Controls.Add(decimalTextBoxAmount);
            Controls.Add(groupBoxType);
            Controls.Add(labelAmount);
            Controls.Add(textBoxItemize);
            Controls.Add(labelItemize);
            Controls.Add(groupBoxPayee);
            Controls.Add(textBoxInvoiceNo);
            Controls.Add(labelInvoiceNo);
            Controls.Add(textBoxCheckNo);
            Controls.Add(labelCheckNo);
            Controls.Add(dateTimePickerDate);
            Controls.Add(labelDate);
            Name = "EditExpenses";
            Controls.SetChildIndex(labelDate, 0);
            Controls.SetChildIndex(dateTimePickerDate, 0);
            Controls.SetChildIndex(labelCheckNo, 0);
            Controls.SetChildIndex(textBoxCheckNo, 0);
            Controls.SetChildIndex(labelInvoiceNo, 0);
            Controls.SetChildIndex(textBoxInvoiceNo, 0);
            Controls.SetChildIndex(groupBoxPayee, 0);
            Controls.SetChildIndex(labelItemize, 0);
            Controls.SetChildIndex(textBoxItemize, 0);
            Controls.SetChildIndex(labelAmount, 0);
            Controls.SetChildIndex(groupBoxType, 0);
            Controls.SetChildIndex(decimalTextBoxAmount, 0);
            Controls.SetChildIndex(buttonCancel, 0);
            Controls.SetChildIndex(buttonSave, 0);
            groupBoxPayee.ResumeLayout(false);
            groupBoxPayee.PerformLayout();
            groupBoxType.ResumeLayout(false);
            groupBoxType.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion
        #endregion
    }
}
