/*
 * Models one page of a leave ledger: the header, the leave rows on the page, the page's own total
 * and a grand total carried forward from earlier pages. Each LeaveItem holds hours in six leave
 * categories, and the Day-based constructor puts a day's leave hours into the one category named
 * by its leave kind. Totals are built with Add and Sum, which return new items rather than
 * changing existing ones.
 */
using ZALDERIX.Domain.Models.Attendance;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZALDERIX.ReportGen.Templates.ViewModels
{
    public class LeaveReportViewModel
    {
        public LedgerHeaderViewModel Header { get; }
        public IEnumerable<LeaveItem> LeaveItems { get; }
        public LeaveItem RunningTotal { get; }
        public LeaveItem GrandTotal { get; }

        public LeaveReportViewModel(LedgerHeaderViewModel header, IEnumerable<LeaveItem> leaveItems, LeaveItem lastRunningTotal)
        {
            Header = header ?? throw new ArgumentNullException(nameof(header));
            LeaveItems = leaveItems ?? throw new ArgumentNullException(nameof(leaveItems));
            // The previous running total is required because GrandTotal adds to it; an empty
            // LeaveItem contributes zero.
            if (lastRunningTotal == null) { throw new ArgumentNullException(nameof(lastRunningTotal)); }
            // Summing starts from a zero item, so RunningTotal gets DateTime.MinValue as its Date
            // and an empty OtherDescription, and an empty page gives all zeros. ToArray takes a
            // snapshot of the rows as they are at this moment.
            RunningTotal = new LeaveItem().Sum(LeaveItems.ToArray());
            // For example, rows with 8 and 4 annual hours give a running total of 12, and a
            // carried-in total of 10 annual hours then gives a grand total of 22.
            GrandTotal = RunningTotal.Add(lastRunningTotal);
        }

        public class LeaveItem
        {
            public DateTime Date { get; }
            public decimal Annual { get; }
            public decimal Administrative { get; }
            public decimal Sick { get; }
            public decimal Compensatory { get; }
            public decimal WithoutPay { get; }
            public decimal Other { get; }
            public string OtherDescription { get; }

            public LeaveItem() : this(DateTime.MinValue, decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero, string.Empty) { }

            public LeaveItem(DateTime date, decimal annual, decimal administrative, decimal sick, decimal compensatory, decimal withoutPay, decimal other, string otherDescription)
            {
                Date = date;
                Annual = annual;
                Administrative = administrative;
                Sick = sick;
                Compensatory = compensatory;
                WithoutPay = withoutPay;
                Other = other;
                OtherDescription = otherDescription;
            }

            public LeaveItem(Day attendanceDay)
            {
                if (attendanceDay == null) { throw new ArgumentNullException(nameof(attendanceDay)); }
                var hours = attendanceDay.WorkingAttendance.LeaveAttendance.Hours.Value;
                // Zero or negative hours are rejected, so every row built from a day carries some
                // leave.
                if (hours <= decimal.Zero) { throw new ArgumentOutOfRangeException(nameof(attendanceDay), "Leave hours must be greater than 0."); }
                Date = attendanceDay.Date.Value.ToDateTime();
                switch (attendanceDay.WorkingAttendance.LeaveAttendance.LeaveType.Value)
                {
                    case LeaveKind.Annual:
                        Annual = hours;
                        break;
                    case LeaveKind.Administrative:
                        Administrative = hours;
                        break;
                    case LeaveKind.Sick:
                        Sick = hours;
                        break;
                    case LeaveKind.Compensatory:
                        Compensatory = hours;
                        break;
                    case LeaveKind.WithoutPay:
                        WithoutPay = hours;
                        break;
                    case LeaveKind.Other:
                        Other = hours;
                        OtherDescription = attendanceDay.WorkingAttendance.LeaveAttendance.OtherDescription.Value;
                        break;
                    // An unrecognised leave kind leaves all six categories at zero while still
                    // keeping the date.
                    default:
                        break;
                }
            }

            public LeaveItem Add(LeaveItem item)
            {
                // Only the hour categories are added; the date and other-description come from
                // this item, not from the argument.
                return new LeaveItem(
                    date: Date,
                    annual: Annual + item.Annual,
                    administrative: Administrative + item.Administrative,
                    sick: Sick + item.Sick,
                    compensatory: Compensatory + item.Compensatory,
                    withoutPay: WithoutPay + item.WithoutPay,
                    other: Other + item.Other,
                    otherDescription: OtherDescription);
            }

            public LeaveItem Sum(params LeaveItem[] items)
            {
                LeaveItem p = this;
                foreach (var i in items)
                {
                    // Each step returns a fresh item, so p keeps the receiver's date and
                    // description through the whole sum.
                    p = p.Add(i);
                }
                return p;
            }
        }
    }

    public class LeaveReportViewModelDesign : LeaveReportViewModel
    {
        /// <summary>
        /// The base constructor computes the totals while the list is still empty; the rows added
        /// below are all zero, so the totals stay zero.
        /// </summary>
        public LeaveReportViewModelDesign() : base(new LedgerHeaderViewModel(), new List<LeaveItem>(), new LeaveItem())
        {
            // Adds 40 blank rows. The cast works because the base stored the same List instance
            // that was passed in.
            for (int i = 0; i < 40; i++)
            {
                ((List<LeaveItem>)LeaveItems).Add(new LeaveItem());
            }
        }
    }
}
