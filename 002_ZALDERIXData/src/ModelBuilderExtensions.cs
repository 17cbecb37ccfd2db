/*
 * Configures the two audit timestamps of any ITimestamped entity. Both are stored as UTC text
 * through UtcTimestampValueConverter and marked as generated by the database.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using ZALDERIX.Data.Tables;

namespace ZALDERIX.Data
{
    public static class ModelBuilderExtensions
    {
        public static void HasTimestamps<TEntity>(this EntityTypeBuilder<TEntity> builder)
            where TEntity : class, ITimestamped
        {
            if (builder is null)
            {
                throw new ArgumentNullException(nameof(builder));
            }

            // The creation time is generated only on insert, and ignoring it after save stops
            // later updates from overwriting it.
            builder.Property(x => x.CreationTimestamp)
                .HasConversion(UtcTimestampValueConverter.Instance)
                .ValueGeneratedOnAdd()
                .Metadata.SetAfterSaveBehavior(PropertySaveBehavior.Ignore);

            // The modification time is generated on both insert and update, and values the
            // application assigns after the first save are likewise left out.
            builder.Property(x => x.ModificationTimestamp)
                .HasConversion(UtcTimestampValueConverter.Instance)
                .ValueGeneratedOnAddOrUpdate()
                .Metadata.SetAfterSaveBehavior(PropertySaveBehavior.Ignore);
        }
    }
}
