/*
 * Holds the rent fields for office space, copy equipment, CatEquipment and other, rejecting any
 * null with ArgumentNullException, and sums them into Total on each read.
 */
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

        /// <summary>
        /// Arguments are positional and all share one type, so their order here decides which field
        /// each value lands in; Total is unaffected by order because the fields are simply added.
        /// </summary>
        public ExpensesRentViewModel(StatementField forOfficeSpace, StatementField forCopyEquipment, StatementField forCatEquipment, StatementField forOther)
        {
            OfficeSpace = forOfficeSpace ?? throw new ArgumentNullException(nameof(forOfficeSpace));
            CopyEquipment = forCopyEquipment ?? throw new ArgumentNullException(nameof(forCopyEquipment));
            CatEquipment = forCatEquipment ?? throw new ArgumentNullException(nameof(forCatEquipment));
            Other = forOther ?? throw new ArgumentNullException(nameof(forOther));
        }
    }
}
