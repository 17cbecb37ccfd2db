/*
 * Holds one recorded expense as observable fields: entry date, check and invoice numbers,
 * description, amount and reporting classification, plus references to a payee and a category
 * keyed by int. Text fields are set through Coercers.TrimString and the entry date through
 * Coercers.DatePart. Id is writable here but exposed read-only through IUnique<int>.
 */
using System;
using System.Reactive;
using ZALDERIX.Domain.Reactive;

namespace ZALDERIX.Domain.Models.Expenses {
    public sealed class Expense : ReactiveDomainModel, IUnique<int> {

        IReadOnlyValueObservable<int> IUnique<int>.Id => Id;

        public IValueObservable<int> Id { get; } = ObservableProperty<int>();

        public IValueObservable<DateTime> EntryDate { get; } = ObservableProperty<DateTime>(Coercers.DatePart);

        public IValueObservable<string> CheckNumber { get; } = ObservableProperty<string>(Coercers.TrimString);

        public IValueObservable<string> InvoiceNumber { get; } = ObservableProperty<string>(Coercers.TrimString);

        public IValueObservable<string> Description { get; } = ObservableProperty<string>(Coercers.TrimString);

        public IValueObservable<decimal> Amount { get; } = ObservableProperty<decimal>();

        public Reference<Payee, int> Payee { get; } = new Reference<Payee, int>();

        public Reference<IReadOnlyExpenseCategory, int> Category { get; } = new Reference<IReadOnlyExpenseCategory, int>();

        public IValueObservable<ReportingClassification> Classification { get; } = ObservableProperty<ReportingClassification>();
    }
}
