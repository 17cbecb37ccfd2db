/*
 * A text box that counts the pages in a typed list such as "1-5, 8, 10". It exposes the count as
 * the read-only Pages property, recomputed on every text change. Typing and pasting are limited to
 * digits, spaces, commas and hyphens, and rejected input beeps. Pages is null while the text holds
 * a reversed, oversized or dangling range.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Media;
using ZALDERIX.Domain.Models.Invoice;

namespace ZALDERIX.UX.Controls
{
    public sealed class PageRangeTextBox : TextBox
    {
        public int? Pages
        {
            get
            {
                return (int?)this.GetValue(PagesProperty);
            }
            private set
            {
                this.SetValue(PagesPropertyKey, value);
            }
        }

        /// <summary>
        /// Pages starts at 0, the same count an empty box gives.
        /// </summary>
        private static readonly DependencyPropertyKey PagesPropertyKey = DependencyProperty.RegisterReadOnly(nameof(Pages), typeof(int?), typeof(PageRangeTextBox), new PropertyMetadata(0));

        public static readonly DependencyProperty PagesProperty = PagesPropertyKey.DependencyProperty;

        public PageRangeTextBox()
            : base()
        {
            DataObject.AddPastingHandler(element: this, handler: PasteHandler);

            this.TextChanged += (sender, args) => this.Pages = this.GetPages(this.Text);
        }

        private int? GetPages(string text)
        {
           #region GetPages

           if (String.IsNullOrWhiteSpace(text))
           {
               return 0;
           }

           var pages = 0;

           // Ranges are found first and counted through PageRange. They are then cut from a
           // working copy, so the leftover numbers can be counted as single pages.
           var pageRanges = Regex.Matches(text, @"\d+\s*\-\s*\d+");

           var pageRangeStrLength = 0;

           var pageText = text;

           foreach (Match match in pageRanges)
           {
               var range = Regex.Split(match.Value, @"\s*\-\s*");

               // Avoid InvalidFormatException Issues
               if (
                     !Int32.TryParse(range[0].ToString(), out int start)
                     ||
                     !Int32.TryParse(range[1].ToString(), out int end)
                  )
               {
                   // A number too large for an int makes the count null rather than throwing.
                   return null;
               }

               // A reversed range such as "5-2" makes the whole count null.
               if (end < start)
               {
                   return null;
               }

               var pageRange = new ZALDERIX.Domain.Models.Invoice.PageRange(start, end);

               pages += pageRange.Pages;

               // Match indexes refer to the original text, so the length already removed is
               // subtracted. In "1-3, 5-6", the second match at index 5 is removed at 5 - 3 = 2.
               pageText = pageText.Remove(match.Index - pageRangeStrLength, match.Length);

               pageRangeStrLength += match.Length;

           }


           // A hyphen left after ranges are removed, as in "5-" or "-3", belongs to no complete
           // range, so the count is null.
           if (pageText.Contains('-'))
           {
               return null;
           }

           // Each remaining run of digits is one page, so "1-3, 5, 9" adds 2 to the range's count.
           var otherPages = Regex.Matches(pageText, @"\d+");

           pages += otherPages.Count;

           return pages;
           #endregion
        }

        private bool TextIsOkay(string text)
        {
            foreach (var c in text)
            {
                if (!this.CharIsOkay(c))
                {
                    return false;
                }
            }
            return true;
        }

        private bool CharIsOkay(char c)
        {
            if (char.IsDigit(c) || c == ' ' || c == ',' || c == '-')
            {
                return true;
            }
            return false;
        }

        protected override void OnPreviewTextInput(TextCompositionEventArgs args)
        {
            // Each typed piece is checked before it reaches the text, and rejected input is marked
            // handled so it never appears.
            if (!this.TextIsOkay(args.Text))
            {
                SystemSounds.Beep.Play();
                args.Handled = true;
            }
        }

        private void PasteHandler(
            object sender,
            DataObjectPastingEventArgs args)
        {
            // A paste is refused unless it offers string data made only of allowed characters, so
            // non-text data is refused as well.
            bool pasteIsOkay = false;

            if (args.DataObject.GetDataPresent(typeof(string)))
            {
                var text = (string)args.DataObject.GetData(typeof(string));

                pasteIsOkay = TextIsOkay(text);
            }

            if (!pasteIsOkay)
            {
                args.CancelCommand();
                SystemSounds.Beep.Play();
            }
        }

    }
}
