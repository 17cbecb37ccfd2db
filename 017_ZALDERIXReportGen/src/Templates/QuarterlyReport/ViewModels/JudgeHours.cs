/*
 * Rounds the appearance hours for judges, magistrates and others, each split into official and
 * substitute hours, to whole numbers. The public constructor reads the six raw values from an
 * AppearanceAttendance, and the private one does the rounding. Subtotals and TotalHours are
 * recomputed on each read from the rounded values.
 */
using ZALDERIX.Domain.Models;
using ZALDERIX.Domain.Models.Attendance;

namespace ZALDERIX.ReportGen.Templates.QuarterlyReport.ViewModels
{
    public class JudgeHours
    {
        public int OfficialJudge { get; }
        public int SubstituteJudge { get; }
        public int JudgeSubtotal => OfficialJudge + SubstituteJudge;

        public int OfficialMagistrate { get; }
        public int SubstituteMagistrate { get; }
        public int MagistrateSubtotal => OfficialMagistrate + SubstituteMagistrate;

        public int OfficialOther { get; }
        public int SubstituteOther { get; }
        public int OtherSubtotal => OfficialOther + SubstituteOther;

        /// <summary>
        /// Because the parts are rounded before they are added, the total can differ from the
        /// rounded raw sum. For example, under round-to-nearest, six values of 0.4 each become 0,
        /// so TotalHours is 0 although the raw sum is 2.4.
        /// </summary>
        public int TotalHours => JudgeSubtotal + MagistrateSubtotal + OtherSubtotal;

        private JudgeHours(decimal officialJudge, decimal substituteJudge, decimal officialMagistrate, decimal substituteMagistrate,
            decimal officialOther, decimal substituteOther, RoundingMethod roundingMethod)
        {
            OfficialJudge = officialJudge.Round(roundingMethod);
            SubstituteJudge = substituteJudge.Round(roundingMethod);
            OfficialMagistrate = officialMagistrate.Round(roundingMethod);
            SubstituteMagistrate = substituteMagistrate.Round(roundingMethod);
            OfficialOther = officialOther.Round(roundingMethod);
            SubstituteOther = substituteOther.Round(roundingMethod);
        }

        public JudgeHours(AppearanceAttendance appearanceHours, RoundingMethod roundingMethod)
            : this(appearanceHours.Judge.Value.OfficialHours, appearanceHours.Judge.Value.SubstituteHours,
                appearanceHours.Magistrate.Value.OfficialHours, appearanceHours.Magistrate.Value.SubstituteHours,
                appearanceHours.Other.Value.OfficialHours, appearanceHours.Other.Value.SubstituteHours, roundingMethod)
        { }
    }
}
