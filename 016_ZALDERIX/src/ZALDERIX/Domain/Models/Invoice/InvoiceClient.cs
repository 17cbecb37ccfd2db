/*
 * Holds the client billed on an invoice: an optional link to a stored client's id, a trimmed name
 * and firm, and an address. It can be filled from a stored Client or from another InvoiceClient.
 * The two differ in that only the second copies the link id. Equality ignores the link id and
 * compares name, firm and address.
 */
using System;
using System.Collections.Generic;
using System.Reactive;
using ZALDERIX.Domain.Reactive;

namespace ZALDERIX.Domain.Models.Invoice
{
	public sealed class InvoiceClient : ReactiveDomainModel, IEquatable<InvoiceClient>
	{
		public IValueObservable<int?> LinkedClientId { get; }
		public IValueObservable<string> Name { get; }
		public IValueObservable<string> FirmName { get; }
		public Address Address { get; }

		/// <summary>
		/// The default has no link, a null name and firm, and a new empty Address.
		/// </summary>
		public InvoiceClient()
			: this(null, null, null, new Address())
		{
		}

		public InvoiceClient(int? linkedClientId, string name, string firmName, Address address)
		{
			LinkedClientId = ObservableProperty(linkedClientId);
			Name = ObservableProperty(name, Coercers.TrimString);
			FirmName = ObservableProperty(firmName, Coercers.TrimString);
			Address = address ?? throw new ArgumentNullException(nameof(address));
		}

		/// <summary>
		/// LinkedClientId is left unchanged, so a caller that wants the link must set it
		/// separately.
		/// </summary>
		public void CopyFrom(Client client)
		{
			if (client is null)
				throw new ArgumentNullException(nameof(client));

			// Client.Name is converted with ToString before the trim coercer sees it.
			Name.Value = client.Name.ToString();
			FirmName.Value = client.FirmName;
			Address.CopyFrom(client.Address);
		}

		public void CopyFrom(InvoiceClient other)
		{
			if (other is null)
				throw new ArgumentNullException(nameof(other));

			LinkedClientId.Value = other.LinkedClientId.Value;
			Name.Value = other.Name.Value;
			FirmName.Value = other.FirmName.Value;
			Address.CopyFrom(other.Address);
		}

		/// <summary>
		/// LinkedClientId is not compared, so two clients with the same name, firm and address but
		/// different ids are equal.
		/// </summary>
		public bool Equals(InvoiceClient other)
			=> !(other is null) &&
				Name.Value == other.Name.Value &&
				FirmName.Value == other.FirmName.Value &&
				Address == other.Address;

		public override bool Equals(object obj)
			=> obj is InvoiceClient invoiceClient && Equals(invoiceClient);

		public override int GetHashCode()
			=> 0;

		public static bool operator ==(InvoiceClient left, InvoiceClient right)
			=> EqualityComparer<InvoiceClient>.Default.Equals(left, right);
		public static bool operator !=(InvoiceClient left, InvoiceClient right)
			=> !(left == right);

		public override string ToString()
		{
			// A null id gives empty parentheses, so id null, name "A" and firm "B" produce "() A,
			// B" with the address on the next line.
			return $"({LinkedClientId.Value}) {Name.Value}, {FirmName.Value}\n{Address}";
		}
	}
}
