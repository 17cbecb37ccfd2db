/*
 * Holds the V2 SF1034 voucher settings: address kind, description, case kind and separate attorney
 * and defender payee blocks. It has no upgrade method, and RoamingRoot.UpgradeFromV1 does not set
 * it.
 */
using System.Xml.Serialization;
using ZALDERIX.Data.Settings.Roaming.V1.UserInformation;

namespace ZALDERIX.Data.Settings.Roaming.V2.Invoices;

public sealed class SF1034VoucherOptions
{
    [System.Xml.Serialization.XmlElement]
    public AddressKind AddressKind { get; set; }

    [System.Xml.Serialization.XmlElement]
    public string Description { get; set; }

    [System.Xml.Serialization.XmlElement]
    public CaseKind CaseKind { get; set; }

    [System.Xml.Serialization.XmlElement]
    public SF1034AttorneyPayeeInfo AttorneyPayeeInfo { get; set; }

    [System.Xml.Serialization.XmlElement]
    public SF1034DefenderPayeeInfo DefenderPayeeInfo { get; set; }
}
