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

        public ExpensesViewModel(ExpensesCompensationViewModel expensesCompensationViewModel, StatementField contributions, ExpensesTravelViewModel expensesTravelViewModel, ExpensesRentViewModel expensesRentViewModel, StatementField equipmentRepairs, ExpensesCommunicationViewModel expensesCommunicationViewModel, StatementField suppliesMaterials, StatementField other, StatementField depreciation)
        {
            ExpensesCompensationViewModel = expensesCompensationViewModel ?? throw new ArgumentNullException(nameof(expensesCompensationViewModel));
            Contributions = contributions ?? throw new ArgumentNullException(nameof(contributions));
            ExpensesTravelViewModel = expensesTravelViewModel ?? throw new ArgumentNullException(nameof(expensesTravelViewModel));
            ExpensesRentViewModel = expensesRentViewModel ?? throw new ArgumentNullException(nameof(expensesRentViewModel));
            EquipmentRepairs = equipmentRepairs ?? throw new ArgumentNullException(nameof(equipmentRepairs));
            ExpensesCommunicationViewModel = expensesCommunicationViewModel ?? throw new ArgumentNullException(nameof(expensesCommunicationViewModel));
            SuppliesMaterials = suppliesMaterials ?? throw new ArgumentNullException(nameof(suppliesMaterials));
            Other = other ?? throw new ArgumentNullException(nameof(other));
            Depreciation = depreciation ?? throw new ArgumentNullException(nameof(depreciation));
        }
    }
}
