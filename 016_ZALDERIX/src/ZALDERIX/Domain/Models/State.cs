/*
 * Lists the states, the District of Columbia and the territories, each tagged with a
 * StateAttribute that gives its two-letter abbreviation and full name. Each member's name matches
 * its abbreviation.
 */
namespace ZALDERIX.Domain.Models
{
    /// <summary>US states, the District of Columbia and the territories with a federal court.</summary>
    public enum State
    {
        /// <summary>
        /// Undefined comes first, so it has the numeric value 0 and is the default of any State
        /// field; its abbreviation and name are empty strings. Inserting a member anywhere shifts
        /// the numeric value of every member after it.
        /// </summary>
        [State("", "")]
        Undefined,
        [State("AL", "Alabama")]
        AL,
        [State("AK", "Alaska")]
        AK,
        /// <summary>
        /// Members are ordered by full name, not by abbreviation, so territories sit among the
        /// states: American Samoa falls between Alaska and Arizona.
        /// </summary>
        [State("AS", "American Samoa")]
        AS,
        [State("AZ", "Arizona")]
        AZ,
        [State("AR", "Arkansas")]
        AR,
        [State("CA", "California")]
        CA,
        [State("CO", "Colorado")]
        CO,
        [State("CT", "Connecticut")]
        CT,
        [State("DE", "Delaware")]
        DE,
        /// <summary>
        /// District of Columbia sorts after Delaware, which places DC between DE and FL.
        /// </summary>
        [State("DC", "District of Columbia")]
        DC,
        [State("FL", "Florida")]
        FL,
        [State("GA", "Georgia")]
        GA,
        [State("GU", "Guam")]
        GU,
        [State("HI", "Hawaii")]
        HI,
        [State("ID", "Idaho")]
        ID,
        [State("IL", "Illinois")]
        IL,
        [State("IN", "Indiana")]
        IN,
        [State("IA", "Iowa")]
        IA,
        [State("KS", "Kansas")]
        KS,
        [State("KY", "Kentucky")]
        KY,
        [State("LA", "Louisiana")]
        LA,
        [State("ME", "Maine")]
        ME,
        [State("MD", "Maryland")]
        MD,
        [State("MA", "Massachusetts")]
        MA,
        [State("MI", "Michigan")]
        MI,
        [State("MN", "Minnesota")]
        MN,
        [State("MS", "Mississippi")]
        MS,
        [State("MO", "Missouri")]
        MO,
        [State("MT", "Montana")]
        MT,
        [State("NE", "Nebraska")]
        NE,
        [State("NV", "Nevada")]
        NV,
        [State("NH", "New Hampshire")]
        NH,
        [State("NJ", "New Jersey")]
        NJ,
        [State("NM", "New Mexico")]
        NM,
        [State("NY", "New York")]
        NY,
        [State("NC", "North Carolina")]
        NC,
        [State("ND", "North Dakota")]
        ND,
        /// <summary>
        /// Northern Mariana Islands follows North Dakota, so MP sits between ND and OH rather than
        /// near the other M abbreviations.
        /// </summary>
        [State("MP", "Northern Mariana Islands")]
        MP,
        [State("OH", "Ohio")]
        OH,
        [State("OK", "Oklahoma")]
        OK,
        [State("OR", "Oregon")]
        OR,
        [State("PA", "Pennsylvania")]
        PA,
        [State("PR", "Puerto Rico")]
        PR,
        [State("RI", "Rhode Island")]
        RI,
        [State("SC", "South Carolina")]
        SC,
        [State("SD", "South Dakota")]
        SD,
        [State("TN", "Tennessee")]
        TN,
        [State("TX", "Texas")]
        TX,
        [State("UT", "Utah")]
        UT,
        [State("VT", "Vermont")]
        VT,
        /// <summary>
        /// Virgin Islands sorts before Virginia because the space after Virgin comes before the
        /// letter i.
        /// </summary>
        [State("VI", "Virgin Islands")]
        VI,
        [State("VA", "Virginia")]
        VA,
        [State("WA", "Washington")]
        WA,
        [State("WV", "West Virginia")]
        WV,
        [State("WI", "Wisconsin")]
        WI,
        [State("WY", "Wyoming")]
        WY
    }
}
