using ZALDERIX.Documents.Core;
using ZALDERIX.Domain.Models;

namespace ZALDERIX.Documents.Reports.GrossReceipts.Revision201804.Domain
{
    /// <summary>
    /// The four summed columns of the ledger; the parameterless form is the zero starting point.
    /// </summary>
    public sealed record Accumulable(Money BeforeTax, Money Tax, Money Total, Money Received)
        : IAccumulable<Accumulable>
    {
        public Accumulable() : this(Money.Zero, Money.Zero, Money.Zero, Money.Zero) { }

        public Accumulable Add(Accumulable other) =>
            new(BeforeTax + other.BeforeTax, Tax + other.Tax, Total + other.Total, Received + other.Received);
    }
}
