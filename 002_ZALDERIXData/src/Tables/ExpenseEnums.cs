namespace ZALDERIX.Data.Tables
{
    /// <summary>The expense lines of the federal reporter's annual statement (stored as integers, in this order).</summary>
    public enum ExpenseCategoryEnum
    {
        Expense10a,
        Expense10b,
        Expense10c,
        Expense10d,
        Expense10e,
        Expense10f,
        Expense10g,
        Expense11,
        Expense12a,
        Expense12b,
        Expense13a,
        Expense13b,
        Expense13c,
        Expense13d,
        Expense14,
        Expense15a,
        Expense15b,
        Expense15c,
        Expense16,
        Expense17
    }

    /// <summary>Whether an expense belongs to the official (salaried) or the private practice.</summary>
    public enum ExpenseTypeEnum
    {
        Official,
        Private
    }
}
