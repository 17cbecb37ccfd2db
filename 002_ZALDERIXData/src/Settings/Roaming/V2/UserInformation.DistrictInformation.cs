/*
 * Copies a version-1 district record into the XML-serializable version-2 shape. Three string
 * fields carry over under the same names. The version-1 LeaveAct flag becomes TourOfDuty.
 */
using System.Xml.Serialization;
using V1 = ZALDERIX.Data.Settings.Roaming.V1;

namespace ZALDERIX.Data.Settings.Roaming.V2
{
    public sealed class FederalDistrictInformation
    {
        [XmlElement] public string DutyDistrict { get; set; }
        [XmlElement] public string DutyStation { get; set; }
        [XmlElement] public string LocationCode { get; set; }
        [XmlElement] public bool TourOfDuty { get; set; }

        /// <summary>
        /// Builds a new object and leaves the version-1 input unchanged. A null input throws
        /// instead of yielding an empty record, so a caller must skip absent version-1 data itself.
        /// </summary>
        public static FederalDistrictInformation UpgradeFromV1(V1.UserInformation.DistrictInformation districtInformation)
        {
            if (districtInformation == null) { throw new System.ArgumentNullException(nameof(districtInformation)); }

            return new FederalDistrictInformation
            {
                DutyDistrict = districtInformation.DutyDistrict,
                DutyStation = districtInformation.DutyStation,
                LocationCode = districtInformation.LocationCode,
                TourOfDuty = districtInformation.LeaveAct
            };
        }
    }
}
