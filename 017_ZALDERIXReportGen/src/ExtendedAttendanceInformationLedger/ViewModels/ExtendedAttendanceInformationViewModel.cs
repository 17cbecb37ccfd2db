/*
 * Holds one printed page: its header, its rows, and the page and running totals converted to
 * display form. Rows are produced lazily by GenerateViewItems. It compares each item's date with
 * the item before it, so a repeated date is printed only on the first row of a run within the
 * page.
 */
using System.Collections.Generic;

using ZALDERIX.Documents.Core;
using ZALDERIX.Documents.Reports.AttendanceHearingLedger.Revision201907.Domain;
using ZALDERIX.ReportGen.Templates.ViewModels;

namespace ZALDERIX.ReportGen.ExtendedAttendanceInformationLedger.ViewModels
{
    public sealed class ExtendedAttendanceInformationViewModel : PrintViewModelBase
    {
        public LedgerHeaderViewModel Header { get; }

        public IEnumerable<ExtendedAttendanceInformationViewItem> Items { get; }

        public HearingViewTotal PageTotal { get; }

        public HearingViewTotal RunningTotal { get; }

        public ExtendedAttendanceInformationViewModel(LedgerHeaderViewModel header, ILedgerPage<Item, Accumulable> page)
        {
            Header = header;
            Items = GenerateViewItems(page.Items);
            PageTotal = new HearingViewTotal(page.PageTotal);
            RunningTotal = new HearingViewTotal(page.RunningTotal);
        }

        /// <summary>
        /// Because this is an iterator, the rows are rebuilt every time Items is enumerated. The
        /// first item always shows its date, because previous starts as null. For example, dates 5,
        /// 5, 6 print as 5, blank, 6. Each page gets its own call, so a date run never carries over
        /// from one page to the next.
        /// </summary>
        static IEnumerable<ExtendedAttendanceInformationViewItem> GenerateViewItems(IEnumerable<Item> items)
        {
            Item previous = default;
            foreach (var item in items)
            {
                yield return new ExtendedAttendanceInformationViewItem(item, previous?.Date == item.Date);

                previous = item;
            }
        }
    }
}
