/*
 * A WinForms dialog for viewing, adding or editing one payee record. The constructors build the
 * controls and choose the Payee held in Record. They copy its fields into the controls, then
 * register those controls with the Deltafyer through AddToDeltafyer. SaveFields copies the control
 * values back into the same Payee. The Save button follows the validity of the name box. The
 * expense category combo box maps its index to a position in ExpenseCategory.GetList(), and any
 * change of selection rewrites the disabled description box beside it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZALDERIX.Data.Tables;

namespace ZALDERIX.Forms.Edit
{
    public sealed class EditPayees : EditBase
    {
        private IContainer components;
        private Label labelName;
        private Label labelAddress;
        private TextBox textBoxAddress1;
        private TextBox textBoxAddress2;
        private TextBox textBoxCity;
        private Label labelCity;
        private Label labelState;
        private TextBox textBoxState;
        private Label labelZipcode;
        private TextBox textBoxZipcode;
        private Label labelContact;
        private Label label1;
        private CustomControls.PhoneNumberMaskedTextBox phoneNumberMaskedTextBoxPhone;
        private Label labelFax;
        private CustomControls.PhoneNumberMaskedTextBox phoneNumberMaskedTextBoxFax;
        private TextBox textBoxContact;
        private CustomControls.NotNullTextBox notNullTextBoxName;
        private Label labelTollFree;
        private CustomControls.PhoneNumberMaskedTextBox phoneNumberMaskedTextBoxTollFree;
        private Label labelAccountNo;
        private TextBox textBoxAccountNo;
        private Label labelEmail;
        private TextBox textBoxEmail;
        private Label labelWebsite;
        private TextBox textBoxWebsite;

        /// <summary>
        /// Typed view of Record; the getter is a hard cast, so it throws if Record holds anything
        /// other than a Payee.
        /// </summary>
        private Payee Payee
        {
            get { return (Payee) Record; }
            set { Record = value; }
        }

        private Button buttonNavigate;
        private Label labelExpenseCategory;
        private ComboBox comboBoxExpenseCategory;
        private TextBox textBoxExpenseDescription;

        /// <summary>
        /// Opens in Readonly mode with a blank Payee but calls neither LoadFields nor
        /// AddToDeltafyer, so the controls keep their designer defaults and nothing is tracked.
        /// </summary>
        public EditPayees()
            : base(EntryMode.Readonly, nameof(EditPayees), null)
        {
            InitializeState();

            Payee = new Payee();
        }

        /// <summary>
        /// Add mode ignores the passed object and starts from a blank Payee; other modes cast it,
        /// and a null falls back to a new Payee. LoadFields runs first, so the controls already
        /// hold the record's values when they are registered for tracking.
        /// </summary>
        public EditPayees(EntryMode mode, ref object payee, string caption, Icon icon)
            : base(mode, ref payee, caption, icon)
        {
            InitializeState();

            if (mode == EntryMode.Add)
                Payee = new Payee();
            else
                Payee = (Payee) payee ?? new Payee();

            LoadFields();
            AddToDeltafyer();
        }

        /// <summary>
        /// InitializeComponent must come first, because it creates notNullTextBoxName before the
        /// handlers below attach to it. Save starts disabled until the name box raises
        /// TextValidate.
        /// </summary>
        private void InitializeState()
        {
            InitializeComponent();

            notNullTextBoxName.TextValidate += (o, args) => { buttonSave.Enabled = true; };
            notNullTextBoxName.TextInvalidate += (o, args) => { buttonSave.Enabled = false; };

            buttonSave.Enabled = false;
        }

        protected override void LoadFields()
        {
            notNullTextBoxName.Text = Payee.Name;
            textBoxAddress1.Text = Payee.Address1;
            textBoxAddress2.Text = Payee.Address2;
            textBoxCity.Text = Payee.City;
            textBoxState.Text = Payee.State;
            textBoxZipcode.Text = Payee.Zip;
            textBoxContact.Text = Payee.ContactPerson;
            phoneNumberMaskedTextBoxPhone.Text = Payee.Phone;
            phoneNumberMaskedTextBoxFax.Text = Payee.Fax;
            phoneNumberMaskedTextBoxTollFree.Text = Payee.TollFree;
            textBoxAccountNo.Text = Payee.AccountNo;
            textBoxEmail.Text = Payee.Email;
            textBoxWebsite.Text = string.IsNullOrWhiteSpace(Payee.Website) ? "http://" : Payee.Website;

            var list = new List<string>();
            foreach (var cat in ExpenseCategory.GetList())
            {
                // Each entry is the name, then padding, then the description. A two-character name
                // gets one extra space, so in the Consolas font its description starts in the same
                // column as a three-character name. For example, "AB" becomes "AB" + " " + "   " +
                // description.
                list.Add(
                    ExpenseCategory.Name(cat) 
                    + (ExpenseCategory.Name(cat).Length == 2 ? " " : "")
                    + "   "
                    + ExpenseCategory.Description(cat));
            }

            comboBoxExpenseCategory.DataSource = list;
            // The index is taken from the integer value of Payee.ExpenseCategory. SaveFields
            // stores GetList()[index], so a category round-trips only when its value equals its
            // position in that list.
            comboBoxExpenseCategory.SelectedIndex = (int) Payee.ExpenseCategory;
        }

        protected override void AddToDeltafyer()
        {
            Deltafyer.AddControl(notNullTextBoxName, nameof(TextBox.Text));
            Deltafyer.AddControl(textBoxAddress1, nameof(TextBox.Text));
            Deltafyer.AddControl(textBoxAddress2, nameof(TextBox.Text));
            Deltafyer.AddControl(textBoxCity, nameof(TextBox.Text));
            Deltafyer.AddControl(textBoxState, nameof(TextBox.Text));
            Deltafyer.AddControl(textBoxZipcode, nameof(TextBox.Text));
            Deltafyer.AddControl(textBoxContact, nameof(TextBox.Text));
            Deltafyer.AddControl(phoneNumberMaskedTextBoxPhone, nameof(TextBox.Text));
            Deltafyer.AddControl(phoneNumberMaskedTextBoxFax, nameof(TextBox.Text));
            Deltafyer.AddControl(phoneNumberMaskedTextBoxTollFree, nameof(TextBox.Text));
            Deltafyer.AddControl(textBoxAccountNo, nameof(TextBox.Text));
            Deltafyer.AddControl(textBoxEmail, nameof(TextBox.Text));
            Deltafyer.AddControl(textBoxWebsite, nameof(TextBox.Text));
            // The combo box is tracked by SelectedIndex rather than its text, matching how
            // SaveFields reads it back.
            Deltafyer.AddControl(comboBoxExpenseCategory, nameof(ComboBox.SelectedIndex));

            Deltafyer.FinalizeWatchlist();
        }

        protected override void SaveFields()
        {
            Payee.Name = notNullTextBoxName.Text;
            Payee.Address1 = textBoxAddress1.Text;
            Payee.Address2 = textBoxAddress2.Text;
            Payee.City = textBoxCity.Text;
            Payee.State = textBoxState.Text;
            Payee.Zip = textBoxZipcode.Text;
            Payee.ContactPerson = textBoxContact.Text;
            Payee.Phone = phoneNumberMaskedTextBoxPhone.Text;
            Payee.Fax = phoneNumberMaskedTextBoxFax.Text;
            Payee.TollFree = phoneNumberMaskedTextBoxTollFree.Text;
            Payee.AccountNo = textBoxAccountNo.Text;
            Payee.Email = textBoxEmail.Text;
            Payee.Website = textBoxWebsite.Text;
            Payee.ExpenseCategory = ExpenseCategory.GetList()[comboBoxExpenseCategory.SelectedIndex];
        }

        private void UpdateExpenseDescription()
        {
            // Looks up the category at the selected index in a fresh GetList() result and shows
            // its description.
            textBoxExpenseDescription.Text = ExpenseCategory.Description(ExpenseCategory.GetList()[comboBoxExpenseCategory.SelectedIndex]);
        }

        private void buttonNavigate_Click(object sender, EventArgs e)
        {
            UrlHelper.TryNavigateUrl(textBoxWebsite.Text, false, Caption);
        }

        private void comboBoxExpenseCategory_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateExpenseDescription();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. buttonSave and buttonCancel are inherited controls and are only
        /// positioned here. The fixed 650-pixel drop-down width lets the padded
        /// name-and-description entries show in full while the closed box stays 48 pixels wide.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelName = new System.Windows.Forms.Label();
            this.labelAddress = new System.Windows.Forms.Label();
            this.textBoxAddress1 = new System.Windows.Forms.TextBox();
            this.textBoxAddress2 = new System.Windows.Forms.TextBox();
            this.textBoxCity = new System.Windows.Forms.TextBox();
            this.labelCity = new System.Windows.Forms.Label();
            this.labelState = new System.Windows.Forms.Label();
            this.textBoxState = new System.Windows.Forms.TextBox();
            this.labelZipcode = new System.Windows.Forms.Label();
            this.textBoxZipcode = new System.Windows.Forms.TextBox();
            this.labelContact = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.labelFax = new System.Windows.Forms.Label();
            this.textBoxContact = new System.Windows.Forms.TextBox();
            this.labelTollFree = new System.Windows.Forms.Label();
            this.labelAccountNo = new System.Windows.Forms.Label();
            this.textBoxAccountNo = new System.Windows.Forms.TextBox();
            this.labelEmail = new System.Windows.Forms.Label();
            this.textBoxEmail = new System.Windows.Forms.TextBox();
            this.labelWebsite = new System.Windows.Forms.Label();
            this.textBoxWebsite = new System.Windows.Forms.TextBox();
            this.buttonNavigate = new System.Windows.Forms.Button();
            this.labelExpenseCategory = new System.Windows.Forms.Label();
            this.comboBoxExpenseCategory = new System.Windows.Forms.ComboBox();
            this.textBoxExpenseDescription = new System.Windows.Forms.TextBox();
            this.phoneNumberMaskedTextBoxTollFree = new ZALDERIX.Forms.CustomControls.PhoneNumberMaskedTextBox();
            this.notNullTextBoxName = new ZALDERIX.Forms.CustomControls.NotNullTextBox();
            this.phoneNumberMaskedTextBoxFax = new ZALDERIX.Forms.CustomControls.PhoneNumberMaskedTextBox();
            this.phoneNumberMaskedTextBoxPhone = new ZALDERIX.Forms.CustomControls.PhoneNumberMaskedTextBox();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(353, 345);
            this.buttonCancel.TabIndex = 29;
            // 
            // buttonSave
            // 
            this.buttonSave.Location = new System.Drawing.Point(272, 345);
            this.buttonSave.TabIndex = 28;
            // 
            // labelName
            // 
            this.labelName.AutoSize = true;
            this.labelName.Location = new System.Drawing.Point(12, 15);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(38, 13);
            this.labelName.TabIndex = 0;
            this.labelName.Text = "&Name:";
            // 
            // labelAddress
            // 
            this.labelAddress.AutoSize = true;
            this.labelAddress.Location = new System.Drawing.Point(12, 41);
            this.labelAddress.Name = "labelAddress";
            this.labelAddress.Size = new System.Drawing.Size(48, 13);
            this.labelAddress.TabIndex = 2;
            this.labelAddress.Text = "&Address:";
            // 
            // textBoxAddress1
            // 
            this.textBoxAddress1.Location = new System.Drawing.Point(114, 38);
            this.textBoxAddress1.Name = "textBoxAddress1";
            this.textBoxAddress1.Size = new System.Drawing.Size(314, 20);
            this.textBoxAddress1.TabIndex = 3;
            // 
            // textBoxAddress2
            // 
            this.textBoxAddress2.Location = new System.Drawing.Point(114, 64);
            this.textBoxAddress2.Name = "textBoxAddress2";
            this.textBoxAddress2.Size = new System.Drawing.Size(314, 20);
            this.textBoxAddress2.TabIndex = 4;
            // 
            // textBoxCity
            // 
            this.textBoxCity.Location = new System.Drawing.Point(114, 90);
            this.textBoxCity.Name = "textBoxCity";
            this.textBoxCity.Size = new System.Drawing.Size(251, 20);
            this.textBoxCity.TabIndex = 6;
            // 
            // labelCity
            // 
            this.labelCity.AutoSize = true;
            this.labelCity.Location = new System.Drawing.Point(12, 93);
            this.labelCity.Name = "labelCity";
            this.labelCity.Size = new System.Drawing.Size(27, 13);
            this.labelCity.TabIndex = 5;
            this.labelCity.Text = "&City:";
            // 
            // labelState
            // 
            this.labelState.AutoSize = true;
            this.labelState.Location = new System.Drawing.Point(371, 93);
            this.labelState.Name = "labelState";
            this.labelState.Size = new System.Drawing.Size(24, 13);
            this.labelState.TabIndex = 7;
            this.labelState.Text = "&ST:";
            // 
            // textBoxState
            // 
            this.textBoxState.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.textBoxState.Location = new System.Drawing.Point(401, 90);
            this.textBoxState.MaxLength = 2;
            this.textBoxState.Name = "textBoxState";
            this.textBoxState.Size = new System.Drawing.Size(27, 20);
            this.textBoxState.TabIndex = 8;
            // 
            // labelZipcode
            // 
            this.labelZipcode.AutoSize = true;
            this.labelZipcode.Location = new System.Drawing.Point(12, 122);
            this.labelZipcode.Name = "labelZipcode";
            this.labelZipcode.Size = new System.Drawing.Size(49, 13);
            this.labelZipcode.TabIndex = 9;
            this.labelZipcode.Text = "&Zipcode:";
            // 
            // textBoxZipcode
            // 
            this.textBoxZipcode.Location = new System.Drawing.Point(114, 119);
            this.textBoxZipcode.Name = "textBoxZipcode";
            this.textBoxZipcode.Size = new System.Drawing.Size(100, 20);
            this.textBoxZipcode.TabIndex = 10;
            // 
            // labelContact
            // 
            this.labelContact.AutoSize = true;
            this.labelContact.Location = new System.Drawing.Point(12, 148);
            this.labelContact.Name = "labelContact";
            this.labelContact.Size = new System.Drawing.Size(83, 13);
            this.labelContact.TabIndex = 11;
            this.labelContact.Text = "Co&ntact Person:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 174);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 13);
            this.label1.TabIndex = 13;
            this.label1.Text = "&Phone:";
            // 
            // labelFax
            // 
            this.labelFax.AutoSize = true;
            this.labelFax.Location = new System.Drawing.Point(220, 174);
            this.labelFax.Name = "labelFax";
            this.labelFax.Size = new System.Drawing.Size(27, 13);
            this.labelFax.TabIndex = 15;
            this.labelFax.Text = "&Fax:";
            // 
            // textBoxContact
            // 
            this.textBoxContact.Location = new System.Drawing.Point(114, 145);
            this.textBoxContact.Name = "textBoxContact";
            this.textBoxContact.Size = new System.Drawing.Size(314, 20);
            this.textBoxContact.TabIndex = 12;
            // 
            // labelTollFree
            // 
            this.labelTollFree.AutoSize = true;
            this.labelTollFree.Location = new System.Drawing.Point(12, 200);
            this.labelTollFree.Name = "labelTollFree";
            this.labelTollFree.Size = new System.Drawing.Size(51, 13);
            this.labelTollFree.TabIndex = 17;
            this.labelTollFree.Text = "&Toll Free:";
            // 
            // labelAccountNo
            // 
            this.labelAccountNo.AutoSize = true;
            this.labelAccountNo.Location = new System.Drawing.Point(12, 229);
            this.labelAccountNo.Name = "labelAccountNo";
            this.labelAccountNo.Size = new System.Drawing.Size(70, 13);
            this.labelAccountNo.TabIndex = 19;
            this.labelAccountNo.Text = "Acc&ount No.:";
            // 
            // textBoxAccountNo
            // 
            this.textBoxAccountNo.Location = new System.Drawing.Point(114, 226);
            this.textBoxAccountNo.Name = "textBoxAccountNo";
            this.textBoxAccountNo.Size = new System.Drawing.Size(314, 20);
            this.textBoxAccountNo.TabIndex = 20;
            // 
            // labelEmail
            // 
            this.labelEmail.AutoSize = true;
            this.labelEmail.Location = new System.Drawing.Point(12, 255);
            this.labelEmail.Name = "labelEmail";
            this.labelEmail.Size = new System.Drawing.Size(38, 13);
            this.labelEmail.TabIndex = 21;
            this.labelEmail.Text = "E-mail:";
            // 
            // textBoxEmail
            // 
            this.textBoxEmail.Location = new System.Drawing.Point(114, 252);
            this.textBoxEmail.Name = "textBoxEmail";
            this.textBoxEmail.Size = new System.Drawing.Size(314, 20);
            this.textBoxEmail.TabIndex = 22;
            // 
            // labelWebsite
            // 
            this.labelWebsite.AutoSize = true;
            this.labelWebsite.Location = new System.Drawing.Point(12, 281);
            this.labelWebsite.Name = "labelWebsite";
            this.labelWebsite.Size = new System.Drawing.Size(49, 13);
            this.labelWebsite.TabIndex = 23;
            this.labelWebsite.Text = "&Website:";
            // 
            // textBoxWebsite
            // 
            this.textBoxWebsite.Location = new System.Drawing.Point(114, 278);
            this.textBoxWebsite.Name = "textBoxWebsite";
            this.textBoxWebsite.Size = new System.Drawing.Size(288, 20);
            this.textBoxWebsite.TabIndex = 24;
            // 
            // buttonNavigate
            // 
            this.buttonNavigate.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonNavigate.Image = global::ZALDERIX.Properties.Resources.WebDestination_16x;
            this.buttonNavigate.Location = new System.Drawing.Point(408, 278);
            this.buttonNavigate.Name = "buttonNavigate";
            this.buttonNavigate.Size = new System.Drawing.Size(20, 20);
            this.buttonNavigate.TabIndex = 30;
            this.buttonNavigate.TabStop = false;
            this.buttonNavigate.UseVisualStyleBackColor = true;
            this.buttonNavigate.Click += new System.EventHandler(this.buttonNavigate_Click);
            // 
            // labelExpenseCategory
            // 
            this.labelExpenseCategory.AutoSize = true;
            this.labelExpenseCategory.Location = new System.Drawing.Point(12, 310);
            this.labelExpenseCategory.Name = "labelExpenseCategory";
            this.labelExpenseCategory.Size = new System.Drawing.Size(96, 13);
            this.labelExpenseCategory.TabIndex = 25;
            this.labelExpenseCategory.Text = "E&xpense Category:";
            // 
            // comboBoxExpenseCategory
            // 
            this.comboBoxExpenseCategory.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxExpenseCategory.DropDownWidth = 650;
            this.comboBoxExpenseCategory.FormatString = "{0,3}";
            this.comboBoxExpenseCategory.FormattingEnabled = true;
            this.comboBoxExpenseCategory.Location = new System.Drawing.Point(114, 307);
            this.comboBoxExpenseCategory.Name = "comboBoxExpenseCategory";
            this.comboBoxExpenseCategory.Size = new System.Drawing.Size(48, 21);
            this.comboBoxExpenseCategory.TabIndex = 26;
            this.comboBoxExpenseCategory.SelectedIndexChanged += new System.EventHandler(this.comboBoxExpenseCategory_SelectedIndexChanged);
            this.comboBoxExpenseCategory.Font = new Font("Consolas", 9f);
            // 
            // textBoxExpenseDescription
            // 
            this.textBoxExpenseDescription.Enabled = false;
            this.textBoxExpenseDescription.Location = new System.Drawing.Point(166, 307);
            this.textBoxExpenseDescription.Multiline = true;
            this.textBoxExpenseDescription.Name = "textBoxExpenseDescription";
            this.textBoxExpenseDescription.Size = new System.Drawing.Size(262, 32);
            this.textBoxExpenseDescription.TabIndex = 27;
            this.textBoxExpenseDescription.Text = "Expense description...";
            // 
            // phoneNumberMaskedTextBoxTollFree
            // 
            this.phoneNumberMaskedTextBoxTollFree.Location = new System.Drawing.Point(114, 197);
            this.phoneNumberMaskedTextBoxTollFree.Mask = "(999) 000-0000";
            this.phoneNumberMaskedTextBoxTollFree.Name = "phoneNumberMaskedTextBoxTollFree";
            this.phoneNumberMaskedTextBoxTollFree.Size = new System.Drawing.Size(100, 20);
            this.phoneNumberMaskedTextBoxTollFree.TabIndex = 18;
            // 
            // notNullTextBoxName
            // 
            this.notNullTextBoxName.BackColor = System.Drawing.Color.Pink;
            this.notNullTextBoxName.Location = new System.Drawing.Point(114, 12);
            this.notNullTextBoxName.Name = "notNullTextBoxName";
            this.notNullTextBoxName.Size = new System.Drawing.Size(314, 20);
            this.notNullTextBoxName.TabIndex = 1;
            // 
            // phoneNumberMaskedTextBoxFax
            // 
            this.phoneNumberMaskedTextBoxFax.Location = new System.Drawing.Point(253, 171);
            this.phoneNumberMaskedTextBoxFax.Mask = "(999) 000-0000";
            this.phoneNumberMaskedTextBoxFax.Name = "phoneNumberMaskedTextBoxFax";
            this.phoneNumberMaskedTextBoxFax.Size = new System.Drawing.Size(100, 20);
            this.phoneNumberMaskedTextBoxFax.TabIndex = 16;
            // 
            // phoneNumberMaskedTextBoxPhone
            // 
            this.phoneNumberMaskedTextBoxPhone.Location = new System.Drawing.Point(114, 171);
            this.phoneNumberMaskedTextBoxPhone.Mask = "(999) 000-0000";
            this.phoneNumberMaskedTextBoxPhone.Name = "phoneNumberMaskedTextBoxPhone";
            this.phoneNumberMaskedTextBoxPhone.Size = new System.Drawing.Size(100, 20);
            this.phoneNumberMaskedTextBoxPhone.TabIndex = 14;
            // 
            // EditPayees
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(440, 375);
            this.Controls.Add(this.textBoxExpenseDescription);
            this.Controls.Add(this.comboBoxExpenseCategory);
            this.Controls.Add(this.labelExpenseCategory);
            this.Controls.Add(this.buttonNavigate);
            this.Controls.Add(this.textBoxWebsite);
            this.Controls.Add(this.labelWebsite);
            this.Controls.Add(this.textBoxEmail);
            this.Controls.Add(this.labelEmail);
            this.Controls.Add(this.textBoxAccountNo);
            this.Controls.Add(this.labelAccountNo);
            this.Controls.Add(this.phoneNumberMaskedTextBoxTollFree);
            this.Controls.Add(this.labelTollFree);
            this.Controls.Add(this.notNullTextBoxName);
            this.Controls.Add(this.textBoxContact);
            this.Controls.Add(this.phoneNumberMaskedTextBoxFax);
            this.Controls.Add(this.labelFax);
            this.Controls.Add(this.phoneNumberMaskedTextBoxPhone);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.labelContact);
            this.Controls.Add(this.textBoxZipcode);
            this.Controls.Add(this.labelZipcode);
            this.Controls.Add(this.textBoxState);
            this.Controls.Add(this.labelState);
            this.Controls.Add(this.labelCity);
            this.Controls.Add(this.textBoxCity);
            this.Controls.Add(this.textBoxAddress2);
            this.Controls.Add(this.textBoxAddress1);
            this.Controls.Add(this.labelAddress);
            this.Controls.Add(this.labelName);
            this.Name = "EditPayees";
            this.Controls.SetChildIndex(this.labelName, 0);
            this.Controls.SetChildIndex(this.labelAddress, 0);
            this.Controls.SetChildIndex(this.textBoxAddress1, 0);
            this.Controls.SetChildIndex(this.textBoxAddress2, 0);
            this.Controls.SetChildIndex(this.textBoxCity, 0);
            this.Controls.SetChildIndex(this.labelCity, 0);
            this.Controls.SetChildIndex(this.labelState, 0);
            this.Controls.SetChildIndex(this.textBoxState, 0);
            this.Controls.SetChildIndex(this.labelZipcode, 0);
            this.Controls.SetChildIndex(this.textBoxZipcode, 0);
            this.Controls.SetChildIndex(this.labelContact, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.phoneNumberMaskedTextBoxPhone, 0);
            this.Controls.SetChildIndex(this.labelFax, 0);
            this.Controls.SetChildIndex(this.phoneNumberMaskedTextBoxFax, 0);
            this.Controls.SetChildIndex(this.textBoxContact, 0);
            this.Controls.SetChildIndex(this.notNullTextBoxName, 0);
            this.Controls.SetChildIndex(this.labelTollFree, 0);
            this.Controls.SetChildIndex(this.phoneNumberMaskedTextBoxTollFree, 0);
            this.Controls.SetChildIndex(this.labelAccountNo, 0);
            this.Controls.SetChildIndex(this.textBoxAccountNo, 0);
            this.Controls.SetChildIndex(this.labelEmail, 0);
            this.Controls.SetChildIndex(this.textBoxEmail, 0);
            this.Controls.SetChildIndex(this.labelWebsite, 0);
            this.Controls.SetChildIndex(this.textBoxWebsite, 0);
            this.Controls.SetChildIndex(this.buttonNavigate, 0);
            this.Controls.SetChildIndex(this.labelExpenseCategory, 0);
            this.Controls.SetChildIndex(this.comboBoxExpenseCategory, 0);
            this.Controls.SetChildIndex(this.textBoxExpenseDescription, 0);
            this.Controls.SetChildIndex(this.buttonCancel, 0);
            this.Controls.SetChildIndex(this.buttonSave, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
