/*
 * Builds one immutable expense statement from nineteen caller-supplied lines and two schedules,
 * checks each line, then derives the other-expenses, depreciation and total lines. Every line is a
 * StatementItem with an official and a private amount. The two substitute-compensation lines may
 * carry only official money, while private-reporting travel and office rent may carry only private
 * money. The itemized schedule's totals become the other-expenses line, and the depreciation
 * schedule's yearly figure becomes the depreciation line. Equality and hashing look only at the
 * supplied inputs, since every derived line is computed from them.
 */
using System;
using System.Collections.Generic;

namespace ZALDERIX.Documents.Reports.AO40B.Revision201612.Domain
{
    /// <summary>
    /// Immutable once built: every property is get-only and is set in the constructor, so after
    /// construction no property is null and every derived value stays consistent with its inputs.
    /// </summary>
    public sealed class ExpenseStatement : IEquatable<ExpenseStatement>
    {
        /// <summary>
        /// The two substitute lines below must have a zero private amount; the constructor rejects
        /// them otherwise.
        /// </summary>
        public StatementItem CompensationToSubstituteForAbsence { get; }
        public StatementItem CompensationToSubstituteForAssistance { get; }
        public StatementItem CompensationToNoteReaders { get; }
        public StatementItem CompensationToTranscribers { get; }
        public StatementItem CompensationToTypists { get; }
        public StatementItem CompensationToScopists { get; }
        public StatementItem CompensationToOther { get; }

        public StatementItem EmployerContributions { get; }

        /// <summary>
        /// Must have a zero official amount; the constructor rejects it otherwise.
        /// </summary>
        public StatementItem TravelIncidentToPrivateReportingActivities { get; }
        public StatementItem TravelBySubstituteAndOther { get; }

        /// <summary>
        /// Office rent must have a zero official amount; the other rent lines may mix both columns.
        /// </summary>
        public StatementItem RentForOfficeSpace { get; }
        public StatementItem RentForCopyEquipment { get; }
        public StatementItem RentForCatEquipment { get; }
        public StatementItem RentForOther { get; }

        public StatementItem EquipmentRepairsAndMaintenance { get; }

        public StatementItem Postage { get; }
        public StatementItem Telephone { get; }
        public StatementItem OtherCommunications { get; }

        public StatementItem SuppliesAndMaterials { get; }

        /// <summary>
        /// Not passed in: the constructor copies it from the itemized schedule's official and
        /// private totals, so it always matches the schedule.
        /// </summary>
        public StatementItem OtherExpenses { get; }
        /// <summary>
        /// Not passed in: the constructor puts the schedule's depreciation for the year in the
        /// official column and zero in the private column.
        /// </summary>
        public StatementItem DepreciationOfEquipment { get; }

        /// <summary>
        /// Sum of all twenty-one lines, added column by column, so its official and private amounts
        /// are each the sum of that column.
        /// </summary>
        public StatementItem Total { get; }

        /// <summary>
        /// These schedules are internal, so only this assembly can read the detail behind
        /// OtherExpenses and DepreciationOfEquipment.
        /// </summary>
        internal ItemizedExpenseSchedule ItemizedExpenseSchedule { get; }
        internal DepreciationSchedule DepreciationSchedule { get; }

        public ExpenseStatement(
            StatementItem compensationToSubstituteForAbsence,
            StatementItem compensationToSubstituteForAssistance,
            StatementItem compensationToNoteReaders,
            StatementItem compensationToTranscribers,
            StatementItem compensationToTypists,
            StatementItem compensationToScopists,
            StatementItem compensationToOther,
            StatementItem employerContributions,
            StatementItem travelIncidentToPrivateReportingActivities,
            StatementItem travelBySubstituteAndOther,
            StatementItem rentForOfficeSpace,
            StatementItem rentForCopyEquipment,
            StatementItem rentForCatEquipment,
            StatementItem rentForOther,
            StatementItem equipmentRepairsAndMaintenance,
            StatementItem postage,
            StatementItem telephone,
            StatementItem otherCommunications,
            StatementItem suppliesAndMaterials,
            ItemizedExpenseSchedule itemizedExpenseSchedule,
            DepreciationSchedule depreciationSchedule)
        {
            // These local helpers are static, so they read only their arguments; each one either
            // throws or returns the same item, which lets a checked assignment fit on one line.
            static StatementItem AssertNotNull(StatementItem item, string name) =>
                item ?? throw new ArgumentNullException(name);

            // The null check runs first, so a null item throws ArgumentNullException rather than
            // failing when item.Official is read. A line such as (0, 1200) passes, but (50, 1200)
            // throws ArgumentException naming the parameter.
            static StatementItem AssertNotNullPrivateOnly(StatementItem item, string name)
            {
                AssertNotNull(item, name);
                if (item.Official != 0m) { throw new ArgumentException("Item cannot have a value for official expenses.", name); }
                return item;
            }
            // Mirror of the private-only check: (800, 0) passes, but (800, 10) is rejected because
            // it has a private amount.
            static StatementItem AssertNotNullOfficialOnly(StatementItem item, string name)
            {
                AssertNotNull(item, name);
                if (item.Private != 0m) { throw new ArgumentException("Item cannot have a value for private expenses.", name); }
                return item;
            }

            // Each line throws as soon as its argument fails, so the first bad argument in this
            // order is the one reported.
            CompensationToSubstituteForAbsence = AssertNotNullOfficialOnly(compensationToSubstituteForAbsence, nameof(compensationToSubstituteForAbsence));
            CompensationToSubstituteForAssistance = AssertNotNullOfficialOnly(compensationToSubstituteForAssistance, nameof(compensationToSubstituteForAssistance));
            // Lines with no column rule accept any mix of official and private amounts and only
            // reject null.
            CompensationToNoteReaders = compensationToNoteReaders ?? throw new ArgumentNullException(nameof(compensationToNoteReaders));
            CompensationToTranscribers = compensationToTranscribers ?? throw new ArgumentNullException(nameof(compensationToTranscribers));
            CompensationToTypists = compensationToTypists ?? throw new ArgumentNullException(nameof(compensationToTypists));
            CompensationToScopists = compensationToScopists ?? throw new ArgumentNullException(nameof(compensationToScopists));
            CompensationToOther = compensationToOther ?? throw new ArgumentNullException(nameof(compensationToOther));
            EmployerContributions = employerContributions ?? throw new ArgumentNullException(nameof(employerContributions));
            TravelIncidentToPrivateReportingActivities = AssertNotNullPrivateOnly(travelIncidentToPrivateReportingActivities, nameof(travelIncidentToPrivateReportingActivities));
            TravelBySubstituteAndOther = travelBySubstituteAndOther ?? throw new ArgumentNullException(nameof(travelBySubstituteAndOther));
            RentForOfficeSpace = AssertNotNullPrivateOnly(rentForOfficeSpace, nameof(rentForOfficeSpace));
            RentForCopyEquipment = rentForCopyEquipment ?? throw new ArgumentNullException(nameof(rentForCopyEquipment));
            RentForCatEquipment = rentForCatEquipment ?? throw new ArgumentNullException(nameof(rentForCatEquipment));
            RentForOther = rentForOther ?? throw new ArgumentNullException(nameof(rentForOther));
            EquipmentRepairsAndMaintenance = equipmentRepairsAndMaintenance ?? throw new ArgumentNullException(nameof(equipmentRepairsAndMaintenance));
            Postage = postage ?? throw new ArgumentNullException(nameof(postage));
            Telephone = telephone ?? throw new ArgumentNullException(nameof(telephone));
            OtherCommunications = otherCommunications ?? throw new ArgumentNullException(nameof(otherCommunications));
            SuppliesAndMaterials = suppliesAndMaterials ?? throw new ArgumentNullException(nameof(suppliesAndMaterials));

            // The schedule has to be assigned before OtherExpenses is built from it. Because the
            // schedule adds up its own items, a schedule with no items gives an OtherExpenses line
            // of zero in both columns.
            ItemizedExpenseSchedule = itemizedExpenseSchedule ?? throw new ArgumentNullException(nameof(itemizedExpenseSchedule));
            OtherExpenses = new StatementItem(ItemizedExpenseSchedule.TotalOfficialAmount, ItemizedExpenseSchedule.TotalPrivateAmount);

            DepreciationSchedule = depreciationSchedule ?? throw new ArgumentNullException(nameof(depreciationSchedule));
            // As with the itemized schedule, the assignment comes first because the next line
            // reads from it.
            DepreciationOfEquipment = new StatementItem((decimal)DepreciationSchedule.TotalDepreciationForThisYear, 0m);

            // This has to run last. The + operator reads left.Official, so an unassigned (null)
            // OtherExpenses or DepreciationOfEquipment would throw here. Worked example: if every
            // line is zero except postage (40, 10), office rent (0, 900) and other expenses (25,
            // 5), Total is (65, 915).
            Total =
                CompensationToSubstituteForAssistance +
                CompensationToSubstituteForAbsence +
                CompensationToNoteReaders +
                CompensationToTranscribers +
                CompensationToTypists +
                CompensationToScopists +
                CompensationToOther +
                EmployerContributions +
                 TravelIncidentToPrivateReportingActivities +
                TravelBySubstituteAndOther +
                 RentForOfficeSpace +
                RentForCopyEquipment +
                RentForCatEquipment +
                RentForOther +
                 EquipmentRepairsAndMaintenance +
                 Postage +
                Telephone +
                OtherCommunications +
                 SuppliesAndMaterials +
                OtherExpenses +
                DepreciationOfEquipment;
        }

        #region Equals and GetHashCode implementation
        /// <summary>
        /// Compares each supplied line by record value (its official and private amounts) and each
        /// schedule by its own Equals. OtherExpenses, DepreciationOfEquipment and Total are not
        /// compared directly because they are computed from the compared fields. A null other gives
        /// false.
        /// </summary>
        public bool Equals(ExpenseStatement other) =>
                        !(other is null) &&
                               EqualityComparer<StatementItem>.Default.Equals(CompensationToSubstituteForAbsence, other.CompensationToSubstituteForAbsence) &&
                               EqualityComparer<StatementItem>.Default.Equals(CompensationToSubstituteForAssistance, other.CompensationToSubstituteForAssistance) &&
                               EqualityComparer<StatementItem>.Default.Equals(CompensationToNoteReaders, other.CompensationToNoteReaders) &&
                               EqualityComparer<StatementItem>.Default.Equals(CompensationToTranscribers, other.CompensationToTranscribers) &&
                               EqualityComparer<StatementItem>.Default.Equals(CompensationToTypists, other.CompensationToTypists) &&
                               EqualityComparer<StatementItem>.Default.Equals(CompensationToScopists, other.CompensationToScopists) &&
                               EqualityComparer<StatementItem>.Default.Equals(CompensationToOther, other.CompensationToOther) &&
                               EqualityComparer<StatementItem>.Default.Equals(EmployerContributions, other.EmployerContributions) &&
                               EqualityComparer<StatementItem>.Default.Equals(TravelIncidentToPrivateReportingActivities, other.TravelIncidentToPrivateReportingActivities) &&
                               EqualityComparer<StatementItem>.Default.Equals(TravelBySubstituteAndOther, other.TravelBySubstituteAndOther) &&
                               EqualityComparer<StatementItem>.Default.Equals(RentForOfficeSpace, other.RentForOfficeSpace) &&
                               EqualityComparer<StatementItem>.Default.Equals(RentForCopyEquipment, other.RentForCopyEquipment) &&
                               EqualityComparer<StatementItem>.Default.Equals(RentForCatEquipment, other.RentForCatEquipment) &&
                               EqualityComparer<StatementItem>.Default.Equals(RentForOther, other.RentForOther) &&
                               EqualityComparer<StatementItem>.Default.Equals(EquipmentRepairsAndMaintenance, other.EquipmentRepairsAndMaintenance) &&
                               EqualityComparer<StatementItem>.Default.Equals(Postage, other.Postage) &&
                               EqualityComparer<StatementItem>.Default.Equals(Telephone, other.Telephone) &&
                               EqualityComparer<StatementItem>.Default.Equals(OtherCommunications, other.OtherCommunications) &&
                               EqualityComparer<StatementItem>.Default.Equals(SuppliesAndMaterials, other.SuppliesAndMaterials) &&
                               EqualityComparer<ItemizedExpenseSchedule>.Default.Equals(ItemizedExpenseSchedule, other.ItemizedExpenseSchedule) &&
                               EqualityComparer<DepreciationSchedule>.Default.Equals(DepreciationSchedule, other.DepreciationSchedule);

        /// <summary>
        /// The as cast turns a non-ExpenseStatement into null, so the typed Equals returns false
        /// for it.
        /// </summary>
        public override bool Equals(object obj) =>
            Equals(obj as ExpenseStatement);
        /// <summary>
        /// Folds in the same fields that Equals compares, in the same order, so two statements that
        /// are equal always get the same hash. The derived lines are left out, just as they are in
        /// Equals.
        /// </summary>
        public override int GetHashCode()
        {
            int hashCode = -1603303759;
            hashCode = hashCode * -1521134295 + EqualityComparer<StatementItem>.Default.GetHashCode(CompensationToSubstituteForAbsence);
            hashCode = hashCode * -1521134295 + EqualityComparer<StatementItem>.Default.GetHashCode(CompensationToSubstituteForAssistance);
            hashCode = hashCode * -1521134295 + EqualityComparer<StatementItem>.Default.GetHashCode(CompensationToNoteReaders);
            hashCode = hashCode * -1521134295 + EqualityComparer<StatementItem>.Default.GetHashCode(CompensationToTranscribers);
            hashCode = hashCode * -1521134295 + EqualityComparer<StatementItem>.Default.GetHashCode(CompensationToTypists);
            hashCode = hashCode * -1521134295 + EqualityComparer<StatementItem>.Default.GetHashCode(CompensationToScopists);
            hashCode = hashCode * -1521134295 + EqualityComparer<StatementItem>.Default.GetHashCode(CompensationToOther);
            hashCode = hashCode * -1521134295 + EqualityComparer<StatementItem>.Default.GetHashCode(EmployerContributions);
            hashCode = hashCode * -1521134295 + EqualityComparer<StatementItem>.Default.GetHashCode(TravelIncidentToPrivateReportingActivities);
            hashCode = hashCode * -1521134295 + EqualityComparer<StatementItem>.Default.GetHashCode(TravelBySubstituteAndOther);
            hashCode = hashCode * -1521134295 + EqualityComparer<StatementItem>.Default.GetHashCode(RentForOfficeSpace);
            hashCode = hashCode * -1521134295 + EqualityComparer<StatementItem>.Default.GetHashCode(RentForCopyEquipment);
            hashCode = hashCode * -1521134295 + EqualityComparer<StatementItem>.Default.GetHashCode(RentForCatEquipment);
            hashCode = hashCode * -1521134295 + EqualityComparer<StatementItem>.Default.GetHashCode(RentForOther);
            hashCode = hashCode * -1521134295 + EqualityComparer<StatementItem>.Default.GetHashCode(EquipmentRepairsAndMaintenance);
            hashCode = hashCode * -1521134295 + EqualityComparer<StatementItem>.Default.GetHashCode(Postage);
            hashCode = hashCode * -1521134295 + EqualityComparer<StatementItem>.Default.GetHashCode(Telephone);
            hashCode = hashCode * -1521134295 + EqualityComparer<StatementItem>.Default.GetHashCode(OtherCommunications);
            hashCode = hashCode * -1521134295 + EqualityComparer<StatementItem>.Default.GetHashCode(SuppliesAndMaterials);
            hashCode = hashCode * -1521134295 + EqualityComparer<ItemizedExpenseSchedule>.Default.GetHashCode(ItemizedExpenseSchedule);
            hashCode = hashCode * -1521134295 + EqualityComparer<DepreciationSchedule>.Default.GetHashCode(DepreciationSchedule);
            return hashCode;
        }

        /// <summary>
        /// EqualityComparer.Default handles null itself: two nulls are equal, and one null is
        /// unequal to anything else. Only then does it call the typed Equals. Writing left == right
        /// here would call this operator again without end.
        /// </summary>
        public static bool operator ==(ExpenseStatement left, ExpenseStatement right) =>
            EqualityComparer<ExpenseStatement>.Default.Equals(left, right);

        /// <summary>
        /// Defined as the negation of ==, so the two operators can never disagree.
        /// </summary>
        public static bool operator !=(ExpenseStatement left, ExpenseStatement right) =>
            !(left == right);
        #endregion
    }
}
