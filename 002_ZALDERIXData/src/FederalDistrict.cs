namespace ZALDERIX.Data
{
    /// <summary>A federal judicial district: its code, formal and brief names, and its court's web site. <see cref="FederalDistricts"/> holds all of them.</summary>
    public sealed record FederalDistrict(string Code, string FormalName, string BriefName, string Url);
}
