/*
 * Enumeration of hearing kinds, each tagged with a Hearing attribute that carries its display
 * text.
 */
namespace ZALDERIX.Domain.Models
{
    public enum HearingType
    {
        /// <summary>
        /// Undefined is first, so it gets the value 0 and is what default(HearingType) yields.
        /// </summary>
        [Hearing("")]
        Undefined,
        [Hearing("Sentencing")]
        Sentencing,
        [Hearing("Friendly Suit")]
        FriendlySuit,
        [Hearing("Jury Trial")]
        JuryTrial,
        [Hearing("Motion to Confirm")]
        MotionToConfirm,
        [Hearing("Plea")]
        Plea,
        /// <summary>
        /// The display text can differ from the member name, as with "Waive &amp; File" here.
        /// </summary>
        [Hearing("Waive & File")]
        WaiveFile,
        [Hearing("Hearing")]
        Hearing,
        [Hearing("Supervised Release Revocation")]
        SupervisedReleaseRevocation,
        [Hearing("Resentencing")]
        Resentencing,
        [Hearing("Change of Plea")]
        ChangeOfPlea,
        [Hearing("Preliminary Injunction")]
        PreliminaryInjunction,
        [Hearing("Revocation")]
        Revocation,
        [Hearing("Bench Trial")]
        BenchTrial,
        [Hearing("Pretrial Hearing")]
        PretrialHearing,
        [Hearing("Status Conference")]
        StatusConference,
        [Hearing("Conference in Chambers")]
        ConferenceInChambers,
        [Hearing("Telephone Conference")]
        TelephoneConference,
        [Hearing("Suppression Hearing")]
        SuppressionHearing,
        [Hearing("Settlement Conference")]
        SettlementConference,
        [Hearing("Motions Hearing")]
        MotionsHearing,
        /// <summary>
        /// An identifier cannot begin with a digit, so the member is named Section2255 while its
        /// attribute text is "2255"; its implicit value is 21. Values are assigned implicitly in
        /// declaration order, so inserting a member shifts every later one.
        /// </summary>
        [Hearing("2255")]
        Section2255
    }
}
