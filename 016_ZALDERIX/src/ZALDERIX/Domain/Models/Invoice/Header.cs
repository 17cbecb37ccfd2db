/*
 * Holds an invoice's header. The invoice kind is fixed, while the entry, order and delivery dates
 * and the invoice number are observable properties that can change. Each date goes through its
 * Coercers entry, and equality compares all five current values.
 */
using System;
using System.Collections.Generic;
using DynamicData;
using System.Reactive;
using System.Reactive.Subjects;
using ZALDERIX.Domain.Reactive;

namespace ZALDERIX.Domain.Models.Invoice
{
	public sealed class Header : ReactiveDomainModel,  IEquatable<Header>
	{
		public InvoiceKind InvoiceKind { get; }
		public IValueObservable<DateTime> EntryDate { get; }
		public IValueObservable<int> InvoiceNumber { get; }
		public IValueObservable<DateTime> OrderDate { get; }
		public IValueObservable<DateTime?> DeliveryDate { get; }

		/// <summary>
		/// Entry and order dates default to today, the number to 0, and there is no delivery date.
		/// </summary>
		public Header(InvoiceKind invoiceKind)
			: this(invoiceKind, DateTime.Today, 0, DateTime.Today, null)
		{
		}

		public Header(InvoiceKind invoiceKind, DateTime entryDate, int invoiceNumber, DateTime orderDate, DateTime? deliveryDate)
		{
			// This check runs only at construction; values assigned later through
			// InvoiceNumber.Value are not checked by this class.
			if (invoiceNumber < 0)
				throw new ArgumentOutOfRangeException(nameof(invoiceNumber), "Invoice numbers may not be negative.");

			InvoiceKind = invoiceKind;
			EntryDate = ObservableProperty(entryDate, Coercers.DatePart);
			InvoiceNumber = ObservableProperty(invoiceNumber);
			OrderDate = ObservableProperty(orderDate, Coercers.DatePart);
			// The nullable coercer is used here so that a null delivery date is allowed.
			DeliveryDate = ObservableProperty(deliveryDate, Coercers.DatePartNullable);
		}

		public bool Equals(Header other)
			=> !(other is null) &&
			InvoiceKind == other.InvoiceKind &&
				EntryDate.Value == other.EntryDate.Value &&
				InvoiceNumber.Value == other.InvoiceNumber.Value &&
				OrderDate.Value == other.OrderDate.Value &&
				DeliveryDate.Value == other.DeliveryDate.Value;

		public override bool Equals(object obj)
			=> Equals(obj as Header);

		public override int GetHashCode()
			=> 0;

		public static bool operator ==(Header left, Header right)
			=> EqualityComparer<Header>.Default.Equals(left, right);
		public static bool operator !=(Header left, Header right)
			=> !(left == right);
	}
}
