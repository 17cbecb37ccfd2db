/*
 * Text box that marks blank or whitespace-only text with a pink background and TextValid false,
 * and raises TextValidate or TextInvalidate on every text change.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZALDERIX.Forms.CustomControls
{
    public class NotNullTextBox: TextBox
    {
        private IContainer components = null;

        public bool TextValid;

        /// <summary>
        /// Sealed, so the assignment in the constructor cannot dispatch to a further override.
        /// </summary>
        public sealed override Color BackColor
        {
            get => base.BackColor;
            set => base.BackColor = value;
        }

        public event EventHandler TextValidate;

        public event EventHandler TextInvalidate;

        public NotNullTextBox()
        {
            InitializeComponent();
            BackColor = Color.Pink;
            TextChanged += new EventHandler(OnTextChanged);
            // Validates the initial text once, because TextChanged has not fired yet.
            OnTextChanged(this, new EventArgs());
        }

        protected void OnTextChanged(object sender, EventArgs e)
        {
            ValidateText();
        }

        public void ValidateText()
        {
            if (string.IsNullOrWhiteSpace(Text))
            {
                BackColor = Color.Pink;
                TextValid = false;
                // These events fire on every change, not only when validity flips, so handlers may
                // run again and again with the same state.
                TextInvalidate?.Invoke(this, new EventArgs());
            }
            else
            {
                BackColor = SystemColors.Window;
                TextValid = true;
                TextValidate?.Invoke(this, new EventArgs());
            }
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
