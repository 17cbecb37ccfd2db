/*
 * Lists the CJA24 representation type codes. Each code carries a RepresentationTypeAttribute that
 * holds its descriptive text. The two-letter member names are the codes themselves. The long
 * descriptions exist only as attribute arguments, so code that needs them has to read the member's
 * custom attributes through reflection. Code that stores or compares the codes uses the members'
 * integer values.
 */
using System.Linq;

namespace ZALDERIX.UX.Edit.Invoices.CJA24.ViewModels
{
    /// <summary>
    /// Values follow member order, starting at 0 for CC. Inserting or reordering members changes
    /// the integer of every later code wherever those integers are kept or compared, so new codes
    /// are added at the end.
    /// </summary>
    public enum RepresentationType
    {
        /// <summary>
        /// Each attribute applies to the member on the line right after it. Its name is written out
        /// with the Attribute suffix, which C# also lets a caller omit.
        /// </summary>
        [RepresentationTypeAttribute("A defendant charged in one or more criminal cases with an offense that is a felony, misdemeanor, or petty offense...")]
        CC,
        [RepresentationTypeAttribute("A new trial either directed from the court of appeals on remand or as a result of a mistrial.")]
        NT,
        [RepresentationTypeAttribute("Motion attacking a sentence (28 U.S.C. § 2255)")]
        MA,
        [RepresentationTypeAttribute("Motion to correct or reduce sentence (Fed. R. Crim. P. 35)")]
        MC,
        [RepresentationTypeAttribute("Habeas Corpus, non-capital (28 U.S.C. § 2254)")]
        HC,
        [RepresentationTypeAttribute("Bail Presentment")]
        BP,
        [RepresentationTypeAttribute("Material Witness (in custody)")]
        WI,
        [RepresentationTypeAttribute("Witnesses (Grand Jury, a Court, the Congress, a Federal Agency, etc.)")]
        WW,
        [RepresentationTypeAttribute("Probation Revocation")]
        PR,
        [RepresentationTypeAttribute("Parole Revocation")]
        PA,
        [RepresentationTypeAttribute("Supervised Release Hearing")]
        SR,
        [RepresentationTypeAttribute("Extraordinary Writs (Prohibition, Mandamus)")]
        EW,
        [RepresentationTypeAttribute("Mental Competency Hearings (See Chapter 313 of Title 18 U.S. Code)")]
        CH,
        [RepresentationTypeAttribute("Pretrial Diversion")]
        PT,
        [RepresentationTypeAttribute("Extradition Cases (Foreign) (See Chapter 209 of Title 18 U.S. Code)")]
        EX,
        [RepresentationTypeAttribute("Other (e.g. linueups, consultations, prisoner transfer, etc.)")]
        OT,
        [RepresentationTypeAttribute("Appeal of Trial Disposition")]
        TD,
        [RepresentationTypeAttribute("Other Types of Appeals")]
        CA,
        [RepresentationTypeAttribute("Appeal From U.S. Magistrate Judge's Decision")]
        AP,
        [RepresentationTypeAttribute("Civil Asset Forfeiture (18 U.S.C. § 983(b)(1))")]
        CF,
        [RepresentationTypeAttribute("Appeal of Civil Asset Forfeiture (18 U.S.C. § 983(b)(1))")]
        AF,
        [RepresentationTypeAttribute("Habeas Appeal (28 U.S.C. § 2254)")]
        HA,
        [RepresentationTypeAttribute("Juror Employment Issue (28 U.S.C. § 1875(d)(1))")]
        JU,
        [RepresentationTypeAttribute("Malpractice Representation (18 U.S.C. § 3006A(d)(1))")]
        ML,
        [RepresentationTypeAttribute("Parole Appeal (18 U.S.C. § 4106A)")]
        PL,
        /// <summary>
        /// SC is the last of 26 members, so its value is 25.
        /// </summary>
        [RepresentationTypeAttribute("Supreme Court")]
        SC
    }
}
