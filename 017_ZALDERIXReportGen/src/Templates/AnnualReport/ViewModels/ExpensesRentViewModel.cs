using System;

namespace ZALDERIX.ReportGen.Templates.AnnualReport.ViewModels
{
    public class ExpensesRentViewModel
    {
        public StatementField OfficeSpace { get; }
        public StatementField CopyEquipment { get; }
        public StatementField CatEquipment { get; }
        public StatementField Other { get; }

        public StatementField Total => StatementField.Sum(OfficeSpace, CopyEquipment, CatEquipment, Other);

        public ExpensesRentViewModel(StatementField officeSpace, StatementField copyEquipment, StatementField catEquipment, StatementField other)
        {
            OfficeSpace = officeSpace ?? throw new ArgumentNullException(nameof(officeSpace));
            CopyEquipment = copyEquipment ?? throw new ArgumentNullException(nameof(copyEquipment));
            CatEquipment = catEquipment ?? throw new ArgumentNullException(nameof(catEquipment));
            Other = other ?? throw new ArgumentNullException(nameof(other));
        }
    }
}
