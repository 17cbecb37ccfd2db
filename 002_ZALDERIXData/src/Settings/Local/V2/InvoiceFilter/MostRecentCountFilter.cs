/*
 * Maps the stored most-recent-invoice count filter to and from its domain counterpart, copying the
 * nullable Count unchanged in both directions.
 */
using System;
using System.Xml.Serialization;
using ZALDERIX.Domain.Models.Settings.Invoices.Filter;

namespace ZALDERIX.Data.Settings.Local.V2.InvoiceFilter;

public sealed class MostRecentCountFilter
{
	[XmlElement(ElementName = nameof(Count))]
	public int? Count { get; set; }

	public Domain.Models.Settings.Invoices.Filter.MostRecentCountFilter ToDomainModel()
	{
		return new Domain.Models.Settings.Invoices.Filter.MostRecentCountFilter
		{
			Count = Count
		};
	}

	public static MostRecentCountFilter FromDomainModel(Domain.Models.Settings.Invoices.Filter.MostRecentCountFilter filter)
	{
		// A null domain filter is rejected rather than mapped to an empty filter.
		if (filter == null)
		{
			throw new ArgumentNullException(nameof(filter));
		}

		return new MostRecentCountFilter
		{
			Count = filter.Count
		};
	}
}
