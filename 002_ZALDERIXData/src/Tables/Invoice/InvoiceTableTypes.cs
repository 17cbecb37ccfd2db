namespace ZALDERIX.Data.Tables.Invoice
{
    /// <summary>An invoice row whose case header may be an "In re" title instead of plaintiff and defendant.</summary>
    public interface IHasInRe
    {
        bool InRe { get; set; }

        string InReText { get; set; }
    }

    /// <summary>An invoice row that names the federal duty district it was billed in.</summary>
    public interface IHasDistrictCode
    {
        string DistrictCode { get; set; }
    }

    // The invoice enums below are stored as integers: members keep their order, and new ones are added at the end.

    public enum CriminalCivilEnum
    {
        Criminal,
        Civil
    }

    public enum ApplicableTypeEnum
    {
        None,
        Appeal,
        CJA,
        Arraignment,
        Judicial,
        TranscriptsWithoutCharge,
        TranscriptsWithoutCharge_JudicialOfficer,
        CloseRelative,
        NotSpecified
    }

    public enum AttorneyDefenderEnum
    {
        None,
        Attorney,
        Defender,
        Attorney_US,
        Attorney_Defender,
        Attorney_Panel,
        CourtAppointed,
        PrivateCounsel
    }

    public enum GovernmentPrivateEnum
    {
        Government,
        Private
    }

    public enum DeliveryTypeEnum
    {
        Ordinary,
        Day14,
        Expedited,
        Day3,
        Daily,
        Hourly,
        Realtime,
        Appellate,
        Mail,
        Email,
        EFTR,
        Firm,
        PickUp,
        Day,
        Hour,
        Week,
        TwoWeek,
        ThreeDay,
        ESOJC
    }

    public enum PaymentCategoryEnum
    {
        Felony,
        Misdemeanor,
        Appeal,
        PettyOffense,
        Other
    }

    public enum ProvidedTypeEnum
    {
        Panel,
        ProSe,
        LegalOrg,
        Retained
    }

    public enum RepresenteeTypeEnum
    {
        AdultDefendant,
        JuvenileDefendant,
        Appellant,
        Appellee,
        Other
    }

    public enum RepresentationTypeEnum
    {
        AF, AP, BP, CA, CC, CF, CH, EW, EX, HA, HC, JU, MA, MC, ML, NT, OT, PA, PL, PR, PT, SC, SR, TD, WI, WW
    }
}
