/*
 * Groups the postage, telephone and other communication fields, each required non-null, and
 * exposes Total as their StatementField.Sum, which adds official and private parts separately and
 * is recomputed on each read.
 */
using System;

namespace ZALDERIX.ReportGen.Templates.AnnualReport.ViewModels
{
    public class ExpensesCommunicationViewModel
    {
        public StatementField Postage { get; }
        public StatementField Telephone { get; }
        public StatementField Other { get; }

        public StatementField Total => StatementField.Sum(Postage, Telephone, Other);

        public ExpensesCommunicationViewModel(StatementField postage, StatementField telephone, StatementField other)
        {
            Postage = postage ?? throw new ArgumentNullException(nameof(postage));
            Telephone = telephone ?? throw new ArgumentNullException(nameof(telephone));
            Other = other ?? throw new ArgumentNullException(nameof(other));
        }
    }
}
