/*
 * Database row for a judge, identified by initials and a table-side JudgeKind. It is paired with
 * extension methods that translate that kind to and from the domain's JudgeKind. The only renamed
 * pair is the table's Official and the domain's District. Both directions throw rather than guess
 * for a value without a case.
 */
using System;
using System.ComponentModel.DataAnnotations;
using ZALDERIX.Domain;
using ZALDERIX.Domain.Models.Attendance;

namespace ZALDERIX.Data.Tables
{
    public class Judge
        : IDbEntity
        , ITimestamped
    {
        [Key]
        public int Id { get; set; }
        public DateTimeOffset CreationTimestamp { get; set; }
        public DateTimeOffset ModificationTimestamp { get; set; }
        public string Initials { get; set; }
        public JudgeKind JudgeKind { get; set; }

        public override string ToString()
        {
            // Produces text like "AB - Magistrate". For an undefined kind, Enum.GetName returns
            // null, and the concatenation then gives just "AB - ".
            return Initials + " - " + Enum.GetName(typeof(JudgeKind), JudgeKind);
        }
    }

    public static class JudgeExtensions
    {
        public static Domain.Models.Attendance.JudgeKind ToDomain(this JudgeKind kind)
        {
            switch (kind)
            {
                // Official is stored on the table side but means District in the domain, and
                // ToImpl reverses this pairing.
                case JudgeKind.Official:  return ZALDERIX.Domain.Models.Attendance.JudgeKind.District;
                case JudgeKind.Magistrate:  return ZALDERIX.Domain.Models.Attendance.JudgeKind.Magistrate;
                case JudgeKind.Other:  return Domain.Models.Attendance.JudgeKind.Other;
                default:
                    // Throwing here makes a kind added without a mapping fail loudly instead of
                    // being silently mislabelled.
                    throw new EnumCaseNotImplementedException(kind);
            }
        }

        public static JudgeKind ToImpl(this Domain.Models.Attendance.JudgeKind kind)
        {
            switch (kind)
            {
                case Domain.Models.Attendance.JudgeKind.District:  return JudgeKind.Official;
                case Domain.Models.Attendance.JudgeKind.Magistrate:  return JudgeKind.Magistrate;
                case Domain.Models.Attendance.JudgeKind.Other:  return JudgeKind.Other;
                default:
                    throw new EnumCaseNotImplementedException(kind);
            }
        }
    }
}
