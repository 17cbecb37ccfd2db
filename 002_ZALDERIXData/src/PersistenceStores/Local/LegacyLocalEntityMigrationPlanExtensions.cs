/*
 * Translates three nullable V2 enums (file save action, filter subject and filter type) into their
 * LocalOptions counterparts for the keyed store. Each overload returns null for null input, maps
 * members one to one by name, and throws EnumCaseNotImplementedException for a value with no case,
 * such as an undefined number cast to the enum. Sharing the name UpgradeFromV2 lets the migration
 * call it on any of these nullable values and leave the choice to overload resolution.
 */
using ZALDERIX.Domain;

namespace ZALDERIX.Data.PersistenceStores.Local
{
    public static class LegacyLocalEntityMigrationPlanExtensions
    {
        public static LocalOptions.PrintingSaving.FileSaveAction? UpgradeFromV2(this Settings.Local.V2.FileSaveAction? x)
        {
            if (x is null)
                return default;

            switch (x.Value)
            {
                case Settings.Local.V2.FileSaveAction.OpenFile:
                    return LocalOptions.PrintingSaving.FileSaveAction.OpenFile;
                case Settings.Local.V2.FileSaveAction.OpenFolder:
                    return LocalOptions.PrintingSaving.FileSaveAction.OpenFolder;
                case Settings.Local.V2.FileSaveAction.Nothing:
                    return LocalOptions.PrintingSaving.FileSaveAction.Nothing;
                default:
                    // An unmapped value throws instead of being guessed, which stops the migration
                    // that called this overload.
                    throw new EnumCaseNotImplementedException(x);
            }
        }

        public static LocalOptions.InvoiceFilter.InvoiceFilterSubject? UpgradeFromV2(this Settings.Local.V2.InvoiceFilter.FilterSubject? x)
        {
            if (x is null)
                return default;

            switch (x.Value)
            {
                case Settings.Local.V2.InvoiceFilter.FilterSubject.None:
                    // A V2 None maps to the LocalOptions None, not to null, so an explicit "no
                    // subject" stays distinct from a setting that was never saved.
                    return LocalOptions.InvoiceFilter.InvoiceFilterSubject.None;
                case Settings.Local.V2.InvoiceFilter.FilterSubject.EntryDate:
                    return LocalOptions.InvoiceFilter.InvoiceFilterSubject.EntryDate;
                case Settings.Local.V2.InvoiceFilter.FilterSubject.OrderDate:
                    return LocalOptions.InvoiceFilter.InvoiceFilterSubject.OrderDate;
                case Settings.Local.V2.InvoiceFilter.FilterSubject.DeliveryDate:
                    return LocalOptions.InvoiceFilter.InvoiceFilterSubject.DeliveryDate;
                default:
                    throw new EnumCaseNotImplementedException(x);
            }
        }

        public static LocalOptions.InvoiceFilter.InvoiceFilterType? UpgradeFromV2(this Settings.Local.V2.InvoiceFilter.FilterType? x)
        {
            if (x is null)
                return default;

            // Eight V2 filter types map to the same-named LocalOptions types.
            switch (x.Value)
            {
                case Settings.Local.V2.InvoiceFilter.FilterType.MostRecent:
                    return LocalOptions.InvoiceFilter.InvoiceFilterType.MostRecent;
                case Settings.Local.V2.InvoiceFilter.FilterType.MonthToDate:
                    return LocalOptions.InvoiceFilter.InvoiceFilterType.MonthToDate;
                case Settings.Local.V2.InvoiceFilter.FilterType.QuarterToDate:
                    return LocalOptions.InvoiceFilter.InvoiceFilterType.QuarterToDate;
                case Settings.Local.V2.InvoiceFilter.FilterType.YearToDate:
                    return LocalOptions.InvoiceFilter.InvoiceFilterType.YearToDate;
                case Settings.Local.V2.InvoiceFilter.FilterType.Month:
                    return LocalOptions.InvoiceFilter.InvoiceFilterType.Month;
                case Settings.Local.V2.InvoiceFilter.FilterType.Quarter:
                    return LocalOptions.InvoiceFilter.InvoiceFilterType.Quarter;
                case Settings.Local.V2.InvoiceFilter.FilterType.Year:
                    return LocalOptions.InvoiceFilter.InvoiceFilterType.Year;
                case Settings.Local.V2.InvoiceFilter.FilterType.CustomDate:
                    return LocalOptions.InvoiceFilter.InvoiceFilterType.CustomDate;
                default:
                    // A V2 filter type outside these eight cases stops the migration with an
                    // exception.
                    throw new EnumCaseNotImplementedException(x);
            }
        }
    }
}
