using ZALDERIX.Domain.Models;

namespace ZALDERIX.Documents.Reports.AccountsReceivable.Revision201804.Domain;

/// <summary>
/// Pairs a billed total with the amount still due so both can be summed together; the parameterless
/// form is the zero starting point, and + adds each field separately.
/// </summary>
public sealed record Accumulable(Money Total, Money Due)
{
    public Accumulable() : this(Money.Zero, Money.Zero)
    {
    }

    public static Accumulable Add(Accumulable left, Accumulable right) =>
        new(left.Total + right.Total, left.Due + right.Due);

    public static Accumulable operator +(Accumulable left, Accumulable right) => Add(left, right);

    public override string ToString() => $"Total {Total}. Due {Due}.";
}
