/*
 * Aggregates the expense section from four grouped view models (compensation, travel, rent,
 * communication) and five single StatementFields, all required non-null. Total asks each group for
 * its own Total and adds those to the single fields, so the grand total is recomputed from the
 * leaves on every read and follows whatever the groups hold.
 */
using System;

namespace ZALDERIX.ReportGen.Templates.AnnualReport.ViewModels
{
    public class ExpensesViewModel
    {
        public ExpensesCompensationViewModel ExpensesCompensationViewModel { get; }
        public StatementField Contributions { get; }
        public ExpensesTravelViewModel ExpensesTravelViewModel { get; }
        public ExpensesRentViewModel ExpensesRentViewModel { get; }
        public StatementField EquipmentRepairs { get; }
        public ExpensesCommunicationViewModel ExpensesCommunicationViewModel { get; }
        public StatementField SuppliesMaterials { get; }
        public StatementField Other { get; }
        public StatementField Depreciation { get; }

        /// <summary>
        /// Nine terms are summed: four group totals and five single fields; for example a
        /// compensation total of (100, 20), contributions of (5, 0) and everything else zero give
        /// (105, 20).
        /// </summary>
        public StatementField Total =>
            StatementField.Sum(
                ExpensesCompensationViewModel.Total,
                Contributions,
                ExpensesTravelViewModel.Total,
                ExpensesRentViewModel.Total,
                EquipmentRepairs,
                ExpensesCommunicationViewModel.Total,
                SuppliesMaterials,
                Other,
                Depreciation
            );

        /// <summary>
        /// Parameter names differ from property names, e.g. employersContributions fills
        /// Contributions and depreciationOfEquipment fills Depreciation; each null argument throws
        /// ArgumentNullException naming that parameter.
        /// </summary>
        public ExpensesViewModel(ExpensesCompensationViewModel expensesCompensationViewModel, StatementField employersContributions, ExpensesTravelViewModel travel, ExpensesRentViewModel rent, StatementField equipmentRepairsAndMaintenance, ExpensesCommunicationViewModel communication, StatementField suppliesAndMaterials, StatementField otherExpenses, StatementField depreciationOfEquipment)
        {
            ExpensesCompensationViewModel = expensesCompensationViewModel ?? throw new ArgumentNullException(nameof(expensesCompensationViewModel));
            Contributions = employersContributions ?? throw new ArgumentNullException(nameof(employersContributions));
            ExpensesTravelViewModel = travel ?? throw new ArgumentNullException(nameof(travel));
            ExpensesRentViewModel = rent ?? throw new ArgumentNullException(nameof(rent));
            EquipmentRepairs = equipmentRepairsAndMaintenance ?? throw new ArgumentNullException(nameof(equipmentRepairsAndMaintenance));
            ExpensesCommunicationViewModel = communication ?? throw new ArgumentNullException(nameof(communication));
            SuppliesMaterials = suppliesAndMaterials ?? throw new ArgumentNullException(nameof(suppliesAndMaterials));
            Other = otherExpenses ?? throw new ArgumentNullException(nameof(otherExpenses));
            Depreciation = depreciationOfEquipment ?? throw new ArgumentNullException(nameof(depreciationOfEquipment));
        }
    }
}
