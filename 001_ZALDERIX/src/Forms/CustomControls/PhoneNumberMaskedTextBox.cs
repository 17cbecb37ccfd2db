/*
 * Masked text box for phone numbers in a (999) 000-0000 layout; its Text reads as empty until a
 * digit is entered.
 */
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace ZALDERIX.Forms.CustomControls
{
    public class PhoneNumberMaskedTextBox : MaskedTextBox
    {
        public new string Text
        {
            get
            {
                // A single digit is enough to return the full masked text.
                var match = Regex.IsMatch(base.Text, @"[0-9]+");
                return match ? base.Text : "";
            }
            set => base.Text = value;
        }

        public PhoneNumberMaskedTextBox()
        {
            Mask = "(999) 000-0000";
        }
    }
}
