/*
 * Lists the date ranges an invoice filter can select, from most recent through to-date and whole
 * periods to a custom date, each saved under its XmlEnum name.
 */
using System.Xml.Serialization;

namespace ZALDERIX.Data.Settings.Local.V2.InvoiceFilter
{
    public enum FilterType
    {
        /// <summary>
        /// Zero, so an unset filter type means MostRecent.
        /// </summary>
        [XmlEnum(Name="MostRecent")]
        MostRecent = 0,

        [XmlEnum(Name="MonthToDate")]
        MonthToDate = 1,

        [XmlEnum(Name="QuarterToDate")]
        QuarterToDate = 2,

        [XmlEnum(Name="YearToDate")]
        YearToDate = 3,

        [XmlEnum(Name="Month")]
        Month = 4,

        [XmlEnum(Name="Quarter")]
        Quarter = 5,

        [XmlEnum(Name="Year")]
        Year = 6,

        [XmlEnum(Name="CustomDate")]
        CustomDate = 7
    }
}
