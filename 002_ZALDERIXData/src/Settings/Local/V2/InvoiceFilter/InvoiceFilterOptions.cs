using System.Xml.Serialization;

namespace ZALDERIX.Data.Settings.Local.V2.InvoiceFilter;

/// <summary>
/// Defines options for filtering client invoices for display
/// in the right-hand side of the Invoices tab.
/// </summary>
public sealed class InvoiceFilterOptions
{
	/// <summary>
	/// Gets or sets the FilterSubject value.
	/// </summary>
	[XmlElement(ElementName = nameof(FilterSubject))]
	public FilterSubject? FilterSubject { get; set; }

	/// <summary>
	/// Gets or sets the FilterType value.
	/// </summary>
	[XmlElement(ElementName = nameof(FilterType))]
	public FilterType? FilterType { get; set; }

	/// <summary>
	/// Gets or sets the specification for filtering to the most recent N
	/// invoices.
	/// </summary>
	[XmlElement(ElementName = nameof(MostRecentCountFilter))]
	public MostRecentCountFilter MostRecentCountFilter { get; set; }
}
