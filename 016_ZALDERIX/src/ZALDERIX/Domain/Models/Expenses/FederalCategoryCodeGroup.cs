namespace ZALDERIX.Domain.Models.Expenses
{
    /// <summary>The lines of the federal expense schedule that have lettered sub-lines.</summary>
    public enum FederalCategoryCodeGroup
    {
        None,
        [FederalCategoryCodeGroup("10", "Compensation")]
        Compensation,
        [FederalCategoryCodeGroup("12", "Travel")]
        Travel,
        [FederalCategoryCodeGroup("13", "Rent")]
        Rent,
        [FederalCategoryCodeGroup("15", "Communications")]
        Communications
    }
}
