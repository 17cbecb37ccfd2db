/*
 * Database row holding one hearing type name with timestamps. ToString returns that name, or an
 * empty string when it is null.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace ZALDERIX.Data.Tables
{
    public class HearingType
        : IDbEntity
        , ITimestamped
    {
        [Key]
        public int Id { get; set; }
        public DateTimeOffset CreationTimestamp { get; set; }
        public DateTimeOffset ModificationTimestamp { get; set; }
        public string Hearing { get; set; }

        public override string ToString()
        {
            return Hearing ?? "";
        }
    }
}
