/*
 * Holds one dated payment as an immutable positional record with payee, invoice and check
 * references, an official-or-private flag and twenty category amounts. Totals are recomputed on
 * every read, so copies made with with-expressions stay consistent. GetAccumulable packs the
 * amounts and grand total into the value ILedgerItem exposes.
 */
using System;
using ZALDERIX.Documents.Core;
using ZALDERIX.Domain.Models;

namespace ZALDERIX.Documents.Reports.Expenses.Revision198711.Domain;

public sealed record Item (
    DateTime Date,
    string PayeeName,
    string InvoiceNumber,
    string CheckNumber,
    ItemOfficialOrPrivate OfficialOrPrivate,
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
    Money Other) : ILedgerItem<Accumulable>
{
    /// <summary>
    /// Fills the strings with empty strings rather than null, marks the item Official, and leaves
    /// the date and amounts at their defaults.
    /// </summary>
    public Item() : this(
        default,
        string.Empty,
        string.Empty,
        string.Empty,
        ItemOfficialOrPrivate.Official,
        default,
        default,
        default,
        default,
        default,
        default,
        default,
        default,
        default,
        default,
        default,
        default,
        default,
        default,
        default,
        default,
        default,
        default,
        default,
        default)
    {
    }

	/// <summary>
	/// Total already includes both travel fields, so adding TotalTravel to Total would count travel
	/// twice.
	/// </summary>
	public Money TotalTravel => TravelForPrivate + TravelBySubstitutes;
    /// <summary>
    /// Adds all twenty categories on each read and caches nothing.
    /// </summary>
    public Money Total =>
        SubstituteAbsence
        + SubstituteTranscript
        + NoteReaders
        + Transcribers
        + Typists
        + Scopists
        + OtherClerical
        + EmployerContributions
        + TravelForPrivate
        + TravelBySubstitutes
        + RentOfficeSpaceUtilities
        + RentCopyEquipment
        + RentCatEquipment
        + RentOther
        + EquipmentRepairs
        + Postage
        + Telephone
        + OtherCommunications
        + SuppliesMaterials
        + Other;

    /// <summary>
    /// Arguments are positional, so their order must match Accumulable's constructor, with Total
    /// last after the twenty amounts.
    /// </summary>
    public Accumulable GetAccumulable() => new(
			SubstituteAbsence,
			SubstituteTranscript,
			NoteReaders,
			Transcribers,
			Typists,
			Scopists,
			OtherClerical,
			EmployerContributions,
			TravelForPrivate,
			TravelBySubstitutes,
			RentOfficeSpaceUtilities,
			RentCopyEquipment,
			RentCatEquipment,
			RentOther,
			EquipmentRepairs,
			Postage,
			Telephone,
			OtherCommunications,
			SuppliesMaterials,
    		Other,
    		Total
		);
}
