/*
 * Right-aligned text box that holds a decimal, shown with Format (two decimal places by default)
 * and optionally left blank when zero. Setting Value writes formatted text and raises
 * ValueChanged. Its handler runs ExtraValidation and resets rejected non-zero values to zero.
 * Losing focus parses the typed text again and applies the same rules, and subclasses restrict the
 * accepted values by overriding ExtraValidation.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ZALDERIX;

namespace ZALDERIX.Forms.CustomControls
{
    public class DecimalTextBox : TextBox
    {
        private static readonly decimal DefaultValue = decimal.Zero;
        private const string DefaultFormat = "F2";
        private IContainer components = null;

        public decimal Value
        {
            // Empty or unparsable text reads as 0, so a blank EmptyIfZero box still reports zero.
            get => decimal.TryParse(Text, out var result)
                ? result
                : 0.0M;

            set
            {
                Text = value.ToString(Format);
                ValueChanged?.Invoke(this, new EventArgs());
            }
        }

        public string Format { get; set; }
        public bool EmptyIfZero { get; set; }

        public event EventHandler ValueChanged;

        [Browsable(false)]
        public new string Text
        {
            get => base.Text;
            set => base.Text = value;
        }

        public DecimalTextBox()
        {
            InitializeComponent();
            InitializeState();
        }

        public DecimalTextBox(IContainer container)
        {
            container.Add(this);
            InitializeComponent();
            InitializeState();
        }

        private void InitializeState()
        {
            Format = DefaultFormat;
            // Runs before the ValueChanged handler is attached, so this first zero does not pass
            // through OnValueChanged.
            Value = DefaultValue;
            TextAlign = HorizontalAlignment.Right;

            this.LostFocus += new EventHandler(DecimalTextBox_LostFocus);
            ValueChanged += new EventHandler(OnValueChanged);
        }

        private void OnValueChanged(object sender, EventArgs args)
        {
            // A rejected value sets Value to zero, which enters this handler once more; the zero
            // check in ApplyExtraValidation stops any deeper recursion.
            ApplyExtraValidation(Value);

            if (EmptyIfZero && Value == 0)
            {
                Text = "";
                return;
            }

            if (decimal.TryParse(Text, out var result))
            {
                Text = result.ToString(Format);
            }
        }

        private void DecimalTextBox_LostFocus(object sender, EventArgs e)
        {
            if (decimal.TryParse(Text, out var result))
            {
                if (EmptyIfZero && result == 0)
                {
                    Text = "";
                    return;
                }

                // Rejected input goes through the Value setter rather than Text so that
                // ValueChanged fires. For example, typing 5 when validation rejects it gives 0.00
                // with the default format.
                if (ExtraValidation(result))
                    Text = result.ToString(Format);
                else
                    Value = decimal.Zero;
            }
            else
            {
                if (EmptyIfZero)
                {
                    Text = "";
                    return;
                }

                var value = 0.0M;
                Text = value.ToString(Format);
            }
        }

        private void ApplyExtraValidation(decimal value)
        {
            if (!ExtraValidation(value) && value != decimal.Zero)
            {
                Value = decimal.Zero;
            }
        }

        /// <summary>
        /// By default every value is accepted; an override that returns false makes the box reset
        /// to zero.
        /// </summary>
        protected virtual bool ExtraValidation(decimal value)
        {
            return true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
