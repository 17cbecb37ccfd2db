/*
 * Database row for a payee's contact details and the expense category its payments are filed
 * under. The constructor sets the category to Expense10a, matching the fallback used by
 * ExpenseCategory's mappings.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace ZALDERIX.Data.Tables
{
    public class Payee
        : IDbEntity
        , ITimestamped
        , IIdentifiable
    {
        public Payee()
        {
            ExpenseCategory = ExpenseCategoryEnum.Expense10a;
        }

        [Key]
        public int Id { get; set; }
        public DateTimeOffset CreationTimestamp { get; set; }
        public DateTimeOffset ModificationTimestamp { get; set; }
        public string Name { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
        public string ContactPerson { get; set; }
        public string Phone { get; set; }
        public string Fax { get; set; }
        public string TollFree { get; set; }
        public string AccountNo { get; set; }
        public string Email { get; set; }
        public string Website { get; set; }
        public ExpenseCategoryEnum ExpenseCategory { get; set; }

        public override string ToString()
        {
            // Joins every field with spaces, putting a comma after City, and ends with the
            // category code from Name. Null fields become empty text, so missing values leave
            // doubled spaces.
            return Name + " " + Address1 + " " + Address2 + " " + City + ", " + State + " " + Zip + " " +
                   ContactPerson + " " + Phone + " " + Fax + " " + TollFree + " " + AccountNo + " " + Email + " " +
                   Website + " " + ExpenseCategory.Name();
        }
    }
}
