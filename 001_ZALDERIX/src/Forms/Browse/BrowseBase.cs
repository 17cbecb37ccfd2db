/*
 * Provides a base form that lists stored records, lets the user add, edit or delete them, and can
 * return the chosen record as a dialog result. Subclasses must supply the list contents, the
 * selected record and the Add/Edit actions. Edits run in a modal edit form built by reflection.
 * When that form closes with OK, the record is checked and saved through a fresh data context, and
 * closing is cancelled if saving fails. After the edit form closes, the list is reloaded and the
 * edited record is selected again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using ZALDERIX.Forms.Edit;
using ZALDERIX.Data;

namespace ZALDERIX.Forms.Browse
{
    public class BrowseBase : Form
    {
        private CustomControls.DataView _dataView;

        private BrowseMode Mode { get; }

        private Type EditFormType { get; }

        /// <summary>
        /// Setting a non-null view syncs the record buttons with its row count right away and again
        /// on every row change. It also hooks double-click to Edit. Clicks on headers give a
        /// negative index and are ignored.
        /// </summary>
        protected CustomControls.DataView DataView
        {
            get => _dataView;
            set
            {
                _dataView = value;
                if (_dataView != null)
                {
                    ValidateDataView();
                    _dataView.Rows.CollectionChanged += (o, e) => ValidateDataView();
                    _dataView.CellDoubleClick += (o, e) =>
                    {
                        if (e.ColumnIndex >= 0 && e.RowIndex >= 0)
                        {
                            OnEditClick();
                        }
                    };
                }
            }
        }

        protected CustomControls.CrudRibbon CrudRibbon => crudRibbon;

        protected DataContextBuilder DataContextBuilder { get; }

        /// <summary>
        /// An empty list disables Edit, Delete, Select and the ribbon selection state. Any rows
        /// enable them. This does not check whether a row is actually selected.
        /// </summary>
        private void ValidateDataView()
        {
            if (DataView == null)
            {
                throw new InvalidOperationException("DataView property is null.");
            }
            if (DataView.Rows.Count == 0)
            {
                DisableRecordAssociatedControls();
            }
            else
            {
                EnableRecordAssociatedControls();
            }
        }

        /// <summary>
        /// Set only by Select. Callers read it after a dialog result of OK.
        /// </summary>
        public object SelectedRecord { get; protected set; }

        [Obsolete("Do not use", true)]
        public BrowseBase() : this(BrowseMode.Browse, typeof(EditBase), new DataContextBuilder(null, null, null))
        { }

        /// <summary>
        /// Cancel is the default result, so any close other than Select reports Cancel to the
        /// caller.
        /// </summary>
        public BrowseBase(BrowseMode mode, Type editFormType, DataContextBuilder dataContextBuilder)
        {
            InitializeComponent();
            topCrudPanel.CreateControl();
            DialogResult = DialogResult.Cancel;
            Mode = mode;
            EditFormType = editFormType;
            DataContextBuilder = dataContextBuilder ?? throw new ArgumentNullException(nameof(dataContextBuilder));
            DataView = DataView;
            crudRibbon.OnAddClick += (s, a) => OnAddClick();
            crudRibbon.OnEditClick += (s, a) => OnEditClick();
            crudRibbon.OnDeleteClick += (s, a) => OnDeleteClick();
        }

        /// <summary>
        /// Browse mode shows only the ribbon. Any other mode shows only the bottom buttons, which
        /// include Select and Cancel. Subclasses must call this, since the constructor does not.
        /// </summary>
        protected void InitializeState()
        {
            if (Mode == BrowseMode.Browse)
            {
                bottomCrudPanel.Visible = false;
                topCrudPanel.Visible = true;
            }
            else
            {
                bottomCrudPanel.Visible = true;
                topCrudPanel.Visible = false;
            }
        }

        /// <summary>
        /// Used while an edit form is open, so that no second edit can start from this window.
        /// </summary>
        protected virtual void DisableControls()
        {
            buttonAdd.Enabled = false;
            buttonCancel.Enabled = false;
            DisableRecordAssociatedControls();
        }

        protected virtual void DisableRecordAssociatedControls()
        {
            crudRibbon.HasSelection = false;
            buttonEdit.Enabled = false;
            buttonDelete.Enabled = false;
            buttonSelect.Enabled = false;
        }


        protected virtual void EnableControls()
        {
            buttonAdd.Enabled = true;
            buttonCancel.Enabled = true;
            EnableRecordAssociatedControls();
        }

        protected virtual void EnableRecordAssociatedControls()
        {
            crudRibbon.HasSelection = true;
            buttonSelect.Enabled = true;
            buttonEdit.Enabled = true;
            buttonDelete.Enabled = true;
        }

        protected void OpenEditForm(EntryMode mode, string title, bool copyFromSelected = false)
        {
            OpenEditForm(mode, title, EditFormType, copyFromSelected);
        }
        protected void OpenEditForm(EntryMode mode, string title, Type editFormType, bool copyFromSelected = false)
        {
            OpenEditForm(mode, title, editFormType, copyFromSelected, Array.Empty<object>());
        }
        /// <summary>
        /// The edit form type needs a public constructor taking (mode, record, title, icon,
        /// extras...) in that order, or CreateInstance throws. The record is the current selection
        /// when editing or copying, otherwise null, for example a plain Add.
        /// </summary>
        protected void OpenEditForm(EntryMode mode, string title, Type editFormType, bool copyFromSelected, IEnumerable<object> extraArgs)
        {
            var argList = new List<object>() { mode, (copyFromSelected || mode == EntryMode.Edit) ? GetSelectedRecord() : null, title, Icon };
            argList.AddRange(extraArgs);
            var args = argList.ToArray();
            using var editForm = (EditBase)Activator.CreateInstance(editFormType, args);
            editForm.DataContextBuilder = DataContextBuilder;
            // These controls are re-enabled only by UpdatePostEdit, which runs from FormClosed.
            DisableControls();
            editForm.FormClosing += (s, a) => OnEditFormClosing((EditBase)s, a);
            editForm.FormClosed += EditFormOnFormClosed;
            // Blocks until the edit form has closed and both close handlers have run.
            editForm.ShowDialog();
        }

        /// <summary>
        /// Only an OK close is checked and saved. If the save fails, the close is cancelled, so the
        /// user keeps the form and their input. The context lives only for this one save.
        /// </summary>
        protected virtual void OnEditFormClosing(EditBase form, FormClosingEventArgs e)
        {
            if (form.DialogResult == DialogResult.OK)
            {
                using var dataContext = DataContextBuilder.GetInstance();
                if (!VerifyEditRecord(form, dataContext.DbContext))
                {
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Runs on every close, including Cancel, and reselects the row whose Id matches the edit
        /// form's record.
        /// </summary>
        private void EditFormOnFormClosed(object sender, FormClosedEventArgs formClosedEventArgs)
        {
            var form = (EditBase)sender;
            UpdatePostEdit(((IIdentifiable)form.Record).Id);
        }

        /// <summary>
        /// EnableControls turns the record buttons on unconditionally. ValidateDataView must follow
        /// it, so that they are turned off again when the reloaded list is empty.
        /// </summary>
        protected void UpdatePostEdit(int id)
        {
            PopulateView();
            DataView?.SelectRecordById(id);

            SuspendLayout();
            EnableControls();
            ValidateDataView();
            ResumeLayout();
        }

        /// <summary>
        /// The subclass check runs first and can veto any save. Add inserts, and Edit updates. Any
        /// other mode accepts without touching the database.
        /// </summary>
        protected bool VerifyEditRecord(EditBase editForm, Context context)
        {
            if (!VerifyEditRecordInternal(editForm.Record))
            {
                return false;
            }
            if (editForm.Mode == EntryMode.Add)
            {
                return SaveAddedRecord(editForm.Caption, context, editForm.Record);
            }
            if (editForm.Mode == EntryMode.Edit)
            {
                return SaveEditedRecord(editForm.Caption, context, editForm.Record);
            }
            return true;
        }

        protected virtual bool VerifyEditRecordInternal(object record)
        {
            return true;
        }

        protected void ShowExceptionMessage(Exception ex, string errorCaption)
        {
            // A null exception adds nothing after the fixed text, because string concatenation
            // treats null as empty.
            var info = "There was a problem when editing this record. Please contact the software developer.\n\nTechnical information:\n\n" + ex?.ToString();
            MessageBox.Show(info, errorCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// When a debugger is attached, the exception is rethrown after the message is shown.
        /// Otherwise false keeps the edit form open.
        /// </summary>
        protected virtual bool SaveEditedRecord(string errorCaption, Context context, object record)
        {
            try
            {
                context.Update(record);
                context.SaveChanges();
            }
            catch (Exception ex)
            {
                ShowExceptionMessage(ex, errorCaption);
                if (Debugger.IsAttached) throw;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Unlike SaveEditedRecord, this never rethrows. Any failure from the overridable insert is
        /// shown and turned into false.
        /// </summary>
        private bool SaveAddedRecord(string errorCaption, Context context, object record)
        {
            try
            {
                SaveAddedRecordInternal(context, record);
            }
            catch (Exception ex)
            {
                ShowExceptionMessage(ex, errorCaption);
                return false;
            }

            return true;
        }

        protected virtual void SaveAddedRecordInternal(Context context, object record)
        {
            AddRecordToContext(context, record);
            context.SaveChanges();
        }

        /// <summary>
        /// Because the record is dynamic, the call is bound at runtime against the record's actual
        /// type. A null record is skipped, so nothing is added.
        /// </summary>
        protected void AddRecordToContext(Context context, dynamic record)
        {
            if (record != null)
            {
                context.Add(record);
            }
        }

        protected void DeleteRecordFromContext(Context context, dynamic record)
        {
            if (record != null)
            {
                context.Remove(record);
            }
        }


        /// <summary>
        /// This and the three methods below must be overridden. The base versions throw.
        /// </summary>
        protected virtual void PopulateView()
        {
            throw new NotImplementedException();
        }

        protected virtual object GetSelectedRecord()
        {
            throw new NotImplementedException();
        }
        protected virtual void OnAddClick()
        {
            throw new NotImplementedException();
        }

        protected virtual void OnEditClick()
        {
            throw new NotImplementedException();
        }

        private void buttonAdd_Click(object sender, EventArgs e)
        {
            OnAddClick();
        }

        private void buttonEdit_Click(object sender, EventArgs e)
        {
            OnEditClick();
        }

        private void buttonDelete_Click(object sender, EventArgs e)
        {
            OnDeleteClick();
        }

        /// <summary>
        /// Deletes only after OK in the warning box, using its own short-lived context. It then
        /// reloads the list without reselecting anything.
        /// </summary>
        private void OnDeleteClick()
        {
            var result = MessageBox.Show("Are you sure you want to delete this record?", Text, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
            if (result == DialogResult.OK)
            {
                using (var dataContext = DataContextBuilder.GetInstance())
                {
                    var context = dataContext.DbContext;
                    DeleteRecordFromContext(context, GetSelectedRecord());
                    context.SaveChanges();
                }
                PopulateView();
            }
        }

        /// <summary>
        /// Stores the record first, so the caller sees it once the OK result is returned.
        /// </summary>
        private void buttonSelect_Click(object sender, EventArgs e)
        {
            SelectedRecord = GetSelectedRecord();
            DialogResult = DialogResult.OK;
            Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        ///  Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            buttonAdd = new Button();
            buttonEdit = new Button();
            buttonDelete = new Button();
            buttonSelect = new Button();
            buttonCancel = new Button();
            tableLayoutPanel = new TableLayoutPanel();
            bottomCrudPanel = new Panel();
            topCrudPanel = new System.Windows.Forms.Integration.ElementHost();
            crudRibbon = new CustomControls.CrudRibbon();
            tableLayoutPanel.SuspendLayout();
            bottomCrudPanel.SuspendLayout();
            SuspendLayout();
            // 
            // buttonAdd
            // 
            buttonAdd.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonAdd.Image = Properties.Resources.Add_16x;
            buttonAdd.Location = new Point(644, 0);
            buttonAdd.Name = "buttonAdd";
            buttonAdd.Size = new Size(87, 27);
            buttonAdd.TabIndex = 0;
            buttonAdd.Text = "&Add";
            buttonAdd.TextImageRelation = TextImageRelation.ImageBeforeText;
            buttonAdd.UseVisualStyleBackColor = true;
            buttonAdd.Click += buttonAdd_Click;
            // 
            // buttonEdit
            // 
            buttonEdit.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonEdit.Image = Properties.Resources.Edit_16x;
            buttonEdit.Location = new Point(550, 0);
            buttonEdit.Name = "buttonEdit";
            buttonEdit.Size = new Size(87, 27);
            buttonEdit.TabIndex = 1;
            buttonEdit.Text = "&Edit";
            buttonEdit.TextImageRelation = TextImageRelation.ImageBeforeText;
            buttonEdit.UseVisualStyleBackColor = true;
            buttonEdit.Click += buttonEdit_Click;
            // 
            // buttonDelete
            // 
            buttonDelete.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonDelete.Image = Properties.Resources.Eraser_16x;
            buttonDelete.Location = new Point(457, 0);
            buttonDelete.Name = "buttonDelete";
            buttonDelete.Size = new Size(87, 27);
            buttonDelete.TabIndex = 2;
            buttonDelete.Text = "&Delete";
            buttonDelete.TextImageRelation = TextImageRelation.ImageBeforeText;
            buttonDelete.UseVisualStyleBackColor = true;
            buttonDelete.Click += buttonDelete_Click;
            // 
            // buttonSelect
            // 
            buttonSelect.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            buttonSelect.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            buttonSelect.Image = Properties.Resources.Select_16x;
            buttonSelect.Location = new Point(3, 0);
            buttonSelect.Name = "buttonSelect";
            buttonSelect.Size = new Size(87, 27);
            buttonSelect.TabIndex = 3;
            buttonSelect.Text = "&Select";
            buttonSelect.TextImageRelation = TextImageRelation.ImageBeforeText;
            buttonSelect.UseVisualStyleBackColor = true;
            buttonSelect.Click += buttonSelect_Click;
            // 
            // buttonCancel
            // 
            buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Location = new Point(96, 0);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new Size(87, 27);
            buttonCancel.TabIndex = 4;
            buttonCancel.Text = "&Cancel";
            buttonCancel.UseVisualStyleBackColor = true;
            buttonCancel.Click += buttonCancel_Click;
            // 
            // tableLayoutPanel
            // 
            tableLayoutPanel.ColumnCount = 1;
            tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel.Controls.Add(bottomCrudPanel, 0, 2);
            tableLayoutPanel.Controls.Add(topCrudPanel, 0, 0);
            tableLayoutPanel.Dock = DockStyle.Fill;
            tableLayoutPanel.Location = new Point(0, 0);
            tableLayoutPanel.Margin = new Padding(0);
            tableLayoutPanel.Name = "tableLayoutPanel";
            tableLayoutPanel.RowCount = 3;
            tableLayoutPanel.RowStyles.Add(new RowStyle());
            tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel.RowStyles.Add(new RowStyle());
            tableLayoutPanel.Size = new Size(734, 511);
            tableLayoutPanel.TabIndex = 5;
            // 
            // bottomCrudPanel
            // 
            bottomCrudPanel.AutoSize = true;
            bottomCrudPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            bottomCrudPanel.Controls.Add(buttonSelect);
            bottomCrudPanel.Controls.Add(buttonDelete);
            bottomCrudPanel.Controls.Add(buttonCancel);
            bottomCrudPanel.Controls.Add(buttonEdit);
            bottomCrudPanel.Controls.Add(buttonAdd);
            bottomCrudPanel.Dock = DockStyle.Fill;
            bottomCrudPanel.Location = new Point(0, 408);
            bottomCrudPanel.Margin = new Padding(0);
            bottomCrudPanel.Name = "bottomCrudPanel";
            bottomCrudPanel.Size = new Size(734, 0);
            bottomCrudPanel.TabIndex = 0;
            // 
            // topCrudPanel
            // 
            topCrudPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            topCrudPanel.AutoSize = true;
            topCrudPanel.Location = new Point(0, 0);
            topCrudPanel.Margin = new Padding(0);
            topCrudPanel.Name = "topCrudPanel";
            topCrudPanel.Size = new Size(734, 37);
            topCrudPanel.TabIndex = 1;
            topCrudPanel.Text = "elementHost1";
            topCrudPanel.Child = crudRibbon;
            // 
            // BrowseBase
            // 
            AcceptButton = buttonSelect;
            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = buttonCancel;
            ClientSize = new Size(734, 511);
            Controls.Add(tableLayoutPanel);
            Font = new Font("Segoe UI", 9F);
            MaximizeBox = false;
            MinimumSize = new Size(750, 550);
            Name = "BrowseBase";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "BrowseTemplate";
            tableLayoutPanel.ResumeLayout(false);
            tableLayoutPanel.PerformLayout();
            bottomCrudPanel.ResumeLayout(false);
            ResumeLayout(false);
        }
        protected Button buttonAdd;
        protected Button buttonEdit;
        protected Button buttonDelete;
        protected Button buttonSelect;
        protected Button buttonCancel;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;
        /// <summary>
        /// Three rows: ribbon host on top, a stretching middle row for the subclass's list, and the
        /// bottom buttons last.
        /// </summary>
        protected TableLayoutPanel tableLayoutPanel;
        private Panel bottomCrudPanel;
        /// <summary>
        /// Hosts the WPF ribbon inside the WinForms layout. The constructor creates its handle
        /// right after InitializeComponent.
        /// </summary>
        private System.Windows.Forms.Integration.ElementHost topCrudPanel;
        private CustomControls.CrudRibbon crudRibbon;

        #endregion
    }
}
