/*
 * Lists the schedule lines as enum members, each tagged with a FederalCategoryCode attribute that
 * gives its printed code, its group and its label. Lines that share a number, such as 10a to 10g,
 * carry the group for that number. Lines with no lettered sub-lines carry
 * FederalCategoryCodeGroup.None. A few members also set named flags on the attribute.
 */
namespace ZALDERIX.Domain.Models.Expenses
{
    /// <summary>The lines of the federal expense schedule (10a to 17).</summary>
    public enum FederalCategoryCode
    {
        /// <summary>
        /// Each member name is its code with E in front, because a C# identifier cannot start with
        /// a digit. The printed code comes from the attribute's string.
        /// </summary>
        [FederalCategoryCode("10a", FederalCategoryCodeGroup.Compensation, "Compensation paid to Substitute Reporters due to absence")]
        E10a,
        [FederalCategoryCode("10b", FederalCategoryCodeGroup.Compensation, "Compensation paid to Substitute Reporters to assist with daily and hourly transcript")]
        E10b,
        [FederalCategoryCode("10c", FederalCategoryCodeGroup.Compensation, "Compensation paid to Note Readers")]
        E10c,
        [FederalCategoryCode("10d", FederalCategoryCodeGroup.Compensation, "Compensation paid to Transcribers")]
        E10d,
        [FederalCategoryCode("10e", FederalCategoryCodeGroup.Compensation, "Compensation paid to Typists")]
        E10e,
        [FederalCategoryCode("10f", FederalCategoryCodeGroup.Compensation, "Compensation paid to Scopists")]
        E10f,
        [FederalCategoryCode("10g", FederalCategoryCodeGroup.Compensation, "Compensation paid to other clerical personnel")]
        E10g,
        /// <summary>
        /// 11, 14, 16 and 17 have no lettered sub-lines, so each uses
        /// FederalCategoryCodeGroup.None.
        /// </summary>
        [FederalCategoryCode("11", FederalCategoryCodeGroup.None, "Employer's contributions (FICA, etc.)")]
        E11,
        /// <summary>
        /// 12a is the only member that sets AllowOfficial, and it sets it to false.
        /// </summary>
        [FederalCategoryCode("12a", FederalCategoryCodeGroup.Travel, "Travel incident to private reporting activities", AllowOfficial = false)]
        E12a,
        [FederalCategoryCode("12b", FederalCategoryCodeGroup.Travel, "Travel by substitute reporters and other personnel")]
        E12b,
        [FederalCategoryCode("13a", FederalCategoryCodeGroup.Rent, "Rent for office space (including utilities)")]
        E13a,
        [FederalCategoryCode("13b", FederalCategoryCodeGroup.Rent, "Rent for copy equipment")]
        E13b,
        [FederalCategoryCode("13c", FederalCategoryCodeGroup.Rent, "Rent for CAT equipment")]
        E13c,
        /// <summary>
        /// RequiresDescription is set on 13d, 15c and 17, the lines whose labels ask for the
        /// expense to be specified or described.
        /// </summary>
        [FederalCategoryCode("13d", FederalCategoryCodeGroup.Rent, "Other rent (Specify)", RequiresDescription = true)]
        E13d,
        [FederalCategoryCode("14", FederalCategoryCodeGroup.None, "Equipment repairs and maintenance")]
        E14,
        [FederalCategoryCode("15a", FederalCategoryCodeGroup.Communications, "Postage expense")]
        E15a,
        [FederalCategoryCode("15b", FederalCategoryCodeGroup.Communications, "Telephone expense")]
        E15b,
        [FederalCategoryCode("15c", FederalCategoryCodeGroup.Communications, "Other communications expense (Specify)", RequiresDescription = true)]
        E15c,
        [FederalCategoryCode("16", FederalCategoryCodeGroup.None, "Supplies and materials")]
        E16,
        [FederalCategoryCode("17", FederalCategoryCodeGroup.None, "Other expenses", RequiresDescription = true)]
        E17
    }
}
