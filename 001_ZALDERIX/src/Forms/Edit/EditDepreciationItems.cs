/*
 * Edits one depreciation item record in a form built on EditBase. The constructors choose or
 * create the record, LoadFields copies its properties into the controls, AddToDeltafyer registers
 * each control with Deltafyer, and SaveFields copies control values back onto the same record. The
 * full constructor runs these in that order, so the controls already hold the record's values when
 * they are registered. The parameterless constructor only builds the controls and a blank record,
 * without loading fields or registering anything.
 */
using System;
using System.Windows.Forms;
using ZALDERIX.Data.Tables;

namespace ZALDERIX.Forms.Edit
{
   public sealed partial class EditDepreciationItems : EditBase
   {

        /// <summary>
        /// Typed view of the base Record; a Record of any other type makes the getter throw
        /// InvalidCastException.
        /// </summary>
        private DepreciationItem DepreciationItem { get => (DepreciationItem)Record; set => Record = value; }

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="EditDepreciationItems"/> class.
        /// </summary>
        public EditDepreciationItems() : base(EntryMode.Readonly, "EditDepreciationItems", null)
        {
            InitializeState();
            DepreciationItem = new DepreciationItem();
        }

        /// <summary>
        /// Initialize a new instance of the <see cref="EditDepreciationItems"/> class.
        /// </summary>
        /// <param name="mode">One of the enumeratoins denoting entry mode.</param>
        /// <param name="depreciationItem">An object representing a single depreciation row item.</param>
        /// <param name="caption">The name of the class.</param>
        /// <param name="icon">A windows icon.</param>
        public EditDepreciationItems(EntryMode mode, ref Object depreciationItem, string caption, System.Drawing.Icon icon) :
                                        base( mode, ref depreciationItem, caption, icon)
        {
            InitializeState();

            // Add mode ignores the passed object and starts blank; other modes use it, falling
            // back to a new item when it is null.
            if (mode == EntryMode.Add)
                DepreciationItem = new DepreciationItem();
            else
                DepreciationItem = (DepreciationItem)depreciationItem ?? new DepreciationItem();

            LoadFields();
            AddToDeltafyer();

        }

        private void InitializeState()
        {
            InitializeComponent();
        }

        #endregion

        protected override void LoadFields()
        {
            var di = DepreciationItem;
            dateTimePickerDateEntered.Value = di.EntryDate;
            // The year is stored as an int, but the picker needs a DateTime, so year N becomes
            // January 1 of N; a year outside 1 to 9999 throws here.
            var year = new DateTime(di.DepreciationYear, 1, 1);

            dateTimePickerDepreciationYear.Value = year;
            textBoxDescription.Text = di.PropertyDescription;
            dateTimePickerDateAcquired.Value = di.AcquiredDate;

            decimalTextBoxCostBasis.Value = di.Cost;
            decimalTextBoxPriorDepreciation.Value = di.PreviousDepreciation;
            textBoxMethodOfComputing.Text = di.Method;
            decimalTextBoxLifeRate.Value = di.Rate;
            decimalTextBoxAmount.Value = di.Amount;
        }



        protected override void AddToDeltafyer()
        {
            // Property names are passed as strings, so they must match the controls' real property
            // names.
            var textProperty = "Text";
            var valueProperty = "Value";

            Deltafyer.AddControl(dateTimePickerDateEntered, valueProperty);
            Deltafyer.AddControl(dateTimePickerDepreciationYear, valueProperty);
            Deltafyer.AddControl(textBoxDescription, textProperty);
            Deltafyer.AddControl(dateTimePickerDateAcquired, valueProperty);
            Deltafyer.AddControl(decimalTextBoxCostBasis, valueProperty);
            Deltafyer.AddControl(decimalTextBoxPriorDepreciation, valueProperty);
            Deltafyer.AddControl(textBoxMethodOfComputing, textProperty);
            Deltafyer.AddControl(decimalTextBoxLifeRate, valueProperty);
            Deltafyer.AddControl(decimalTextBoxAmount, valueProperty);

            // Called once, after every AddControl call.
            Deltafyer.FinalizeWatchlist();
        }

        protected override void SaveFields()
        {
            var di = DepreciationItem;
            di.EntryDate = dateTimePickerDateEntered.Value;
            // Only the year is kept, which round-trips with the January 1 value built in
            // LoadFields.
            di.DepreciationYear = dateTimePickerDepreciationYear.Value.Year;
            di.PropertyDescription = textBoxDescription.Text;
            di.AcquiredDate = dateTimePickerDateAcquired.Value;

            di.Cost = decimalTextBoxCostBasis.Value;
            di.PreviousDepreciation = decimalTextBoxPriorDepreciation.Value;
            di.Method = textBoxMethodOfComputing.Text;
            di.Rate = decimalTextBoxLifeRate.Value;
            di.Amount = decimalTextBoxAmount.Value;
        }
    }
}
