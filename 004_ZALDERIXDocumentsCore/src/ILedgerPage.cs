/*
 * The contracts LedgerPage pages by: a ledger item reduces to an accumulable value, accumulables
 * add up, and a page exposes its items with the page total and the running total so far.
 */
using System.Collections.Immutable;

namespace ZALDERIX.Documents.Core
{
    public interface ILedgerItem<out TAccumulable>
    {
        TAccumulable GetAccumulable();
    }

    public interface IAccumulable<TAccumulable>
    {
        TAccumulable Add(TAccumulable other);
    }

    public interface ILedgerPage<TItem, TAccumulable>
    {
        IImmutableList<TItem> Items { get; }

        TAccumulable PageTotal { get; }

        TAccumulable RunningTotal { get; }
    }
}
