/*
 * Immutable pair of official and private amounts used as one statement line, with helpers that add
 * or subtract several lines column by column.
 */
using System.Linq;

namespace ZALDERIX.ReportGen.Templates.AnnualReport.ViewModels
{
    public class StatementField
    {
        public decimal Official { get; }
        public decimal Private { get; }

        public decimal Total => Official + Private;

        public StatementField() : this(decimal.Zero, decimal.Zero)
        {
        }

        public StatementField(decimal official, decimal @private)
        {
            Official = official;
            Private = @private;
        }

        /// <summary>
        /// Starts from (0, 0), so a call with no arguments yields zero; (10, 2) and (3, 1) give
        /// (13, 3).
        /// </summary>
        public static StatementField Sum(params StatementField[] fields)
        {
            var f = new StatementField();

            foreach (var field in fields)
            {
                f = new StatementField(f.Official + field.Official, f.Private + field.Private);
            }

            return f;
        }

        /// <summary>
        /// Takes the first field as the starting value and subtracts the rest, so (10, 2), (3, 1)
        /// gives (7, 1); an empty call yields (0, 0).
        /// </summary>
        public static StatementField Subtract(params StatementField[] fields)
        {
            var f = fields.FirstOrDefault() ?? new StatementField();

            foreach (var field in fields.Skip(1))
            {
                f = new StatementField(f.Official - field.Official, f.Private - field.Private);
            }

            return f;
        }
    }
}
