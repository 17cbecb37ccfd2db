/*
 * Lists which date an invoice filter applies to, with None as zero; each XmlEnum name fixes the
 * text saved in settings XML.
 */
using System.Xml.Serialization;

namespace ZALDERIX.Data.Settings.Local.V2.InvoiceFilter
{
    public enum FilterSubject
    {
        [XmlEnum(Name="None")]
        None = 0,

        [XmlEnum(Name="EntryDate")]
        EntryDate = 1,

        [XmlEnum(Name="OrderDate")]
        OrderDate = 2,

        [XmlEnum(Name="DeliveryDate")]
        DeliveryDate = 3
    }
}
