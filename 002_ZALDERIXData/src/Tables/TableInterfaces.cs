using System;

namespace ZALDERIX.Data.Tables
{
    /// <summary>A row of one of the database's own tables.</summary>
    public interface IDbEntity
    {
    }

    /// <summary>
    /// A row whose creation and last modification times the database keeps: columns with a
    /// CURRENT_TIMESTAMP default and the triggers of the migrations set them, EF only reads them.
    /// </summary>
    public interface ITimestamped
    {
        DateTimeOffset CreationTimestamp { get; set; }

        DateTimeOffset ModificationTimestamp { get; set; }
    }
}
