/*
 * The twenty summed category columns of the expense ledger plus their total, in the ledger's
 * column order; the parameterless form is the zero starting point.
 */
using ZALDERIX.Documents.Core;
using ZALDERIX.Domain.Models;

namespace ZALDERIX.Documents.Reports.Expenses.Revision198711.Domain;

public sealed record Accumulable(
    Money SubstituteAbsence,
    Money SubstituteTranscript,
    Money NoteReaders,
    Money Transcribers,
    Money Typists,
    Money Scopists,
    Money OtherClerical,
    Money EmployerContributions,
    Money TravelForPrivate,
    Money TravelBySubstitutes,
    Money RentOfficeSpaceUtilities,
    Money RentCopyEquipment,
    Money RentCatEquipment,
    Money RentOther,
    Money EquipmentRepairs,
    Money Postage,
    Money Telephone,
    Money OtherCommunications,
    Money SuppliesMaterials,
    Money Other,
    Money Total) : IAccumulable<Accumulable>
{
    public Accumulable() : this(Money.Zero, Money.Zero, Money.Zero, Money.Zero, Money.Zero, Money.Zero, Money.Zero,
        Money.Zero, Money.Zero, Money.Zero, Money.Zero, Money.Zero, Money.Zero, Money.Zero, Money.Zero, Money.Zero,
        Money.Zero, Money.Zero, Money.Zero, Money.Zero, Money.Zero)
    {
    }

    public Accumulable Add(Accumulable other) => new(
        SubstituteAbsence + other.SubstituteAbsence,
        SubstituteTranscript + other.SubstituteTranscript,
        NoteReaders + other.NoteReaders,
        Transcribers + other.Transcribers,
        Typists + other.Typists,
        Scopists + other.Scopists,
        OtherClerical + other.OtherClerical,
        EmployerContributions + other.EmployerContributions,
        TravelForPrivate + other.TravelForPrivate,
        TravelBySubstitutes + other.TravelBySubstitutes,
        RentOfficeSpaceUtilities + other.RentOfficeSpaceUtilities,
        RentCopyEquipment + other.RentCopyEquipment,
        RentCatEquipment + other.RentCatEquipment,
        RentOther + other.RentOther,
        EquipmentRepairs + other.EquipmentRepairs,
        Postage + other.Postage,
        Telephone + other.Telephone,
        OtherCommunications + other.OtherCommunications,
        SuppliesMaterials + other.SuppliesMaterials,
        Other + other.Other,
        Total + other.Total);
}
