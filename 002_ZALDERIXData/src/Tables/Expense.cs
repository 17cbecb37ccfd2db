/*
 * Database row for an expense paid to a required payee, with the date, check and invoice numbers,
 * itemization, amount and expense type.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ZALDERIX.Data.Tables
{
    public class Expense : IDbEntity, ITimestamped, IIdentifiable
    {
        [Key]
        public int Id { get; set; }
        public DateTimeOffset CreationTimestamp { get; set; }
        public DateTimeOffset ModificationTimestamp { get; set; }
        public DateTime ExpenseDate { get; set; }
        public string CheckNumber { get; set; }
        public string InvoiceNumber { get; set; }
        public string Itemize { get; set; }
        public decimal Amount { get; set; }
        public ExpenseTypeEnum ExpenseType { get; set; }
        /// <summary>
        /// The foreign key is non-nullable, so every expense row references a payee.
        /// </summary>
        public int PayeeId { get; set; }
        [ForeignKey("PayeeId")]
        [Required]
        public Payee Payee { get; set; }

        /// <summary>
        /// New expenses default to the current local date and time.
        /// </summary>
        public Expense()
        {
            ExpenseDate = DateTime.Now;
        }

        public override string ToString()
        {
            // When Payee is not loaded, the payee name prints as empty.
            return $"{ExpenseDate.ToShortDateString()} {CheckNumber} {InvoiceNumber} " +
                $"{Payee?.Name} {Itemize} {Amount} {ExpenseType}";
        }
    }
}
