/*
 * Common base for invoice filter ranges: each one exposes a FilterType and a RangeChanged signal.
 * Count reads -1 and ignores writes unless a subclass overrides it.
 */
using System;
using System.Reactive;

using ZALDERIX.Domain.Models.Settings.Invoices.Filter;

namespace ZALDERIX.UX.Browse.Invoices.ViewModels.Filter
{
    public abstract class FilterRange : UXViewModel
    {
        public virtual int Count
        {
            get
            {
                return -1;
            }
            set
            {
            }
        }

        public abstract IObservable<Unit> RangeChanged { get; }
        public abstract FilterType FilterType { get; }
    }
}
