/*
 * Translates the enums kept in the local options store into their domain counterparts and back,
 * and declares the typed keys under which each local option is stored. Each mapping switch matches
 * members by name. A null nullable passes straight through as null, and any value without a case
 * throws EnumCaseNotImplementedException. The keys are StoreEntry instances grouped in nested
 * static classes whose names mirror the slash-separated key strings, so a class path and its
 * string path should change together.
 */
using System;
using System.Collections.Generic;

using DynamicData.Kernel;

using ZALDERIX.Domain;
using ZALDERIX.Domain.Models.Settings;
using ZALDERIX.Domain.Models.Settings.Invoices;
using ZALDERIX.Domain.Models.Settings.Invoices.Filter;

namespace ZALDERIX.Data.PersistenceStores
{
    /// <summary>
    /// The conversion methods are extension methods declared directly on this class, so they are in
    /// scope wherever ZALDERIX.Data.PersistenceStores is imported.
    /// </summary>
    public static class LocalOptions
    {
        #region Input and Output

        /// <summary>
        /// Maps by member name, not by number, so OpenFolder (stored as 1) becomes domain
        /// OpenFolder whatever number the domain enum gives it. A value outside the three cases,
        /// such as the integer 5 cast to the enum, reaches the default branch and throws rather
        /// than falling back.
        /// </summary>
        public static FileSaveAction ToDomain(this PrintingSaving.FileSaveAction x)
        {
            switch (x)
            {
                case PrintingSaving.FileSaveAction.OpenFile:
                    return FileSaveAction.OpenFile;
                case PrintingSaving.FileSaveAction.OpenFolder:
                    return FileSaveAction.OpenFolder;
                case PrintingSaving.FileSaveAction.Nothing:
                    return FileSaveAction.Nothing;

                default:
                    throw new EnumCaseNotImplementedException(x);
            }
        }

        /// <summary>
        /// This is the inverse of the mapping above, and both must gain a case together when either
        /// enum gets a member, or the unmatched value throws.
        /// </summary>
        public static PrintingSaving.FileSaveAction FromDomain(this FileSaveAction x)
        {
            switch (x)
            {
                case FileSaveAction.OpenFile:
                    return PrintingSaving.FileSaveAction.OpenFile;
                case FileSaveAction.OpenFolder:
                    return PrintingSaving.FileSaveAction.OpenFolder;
                case FileSaveAction.Nothing:
                    return PrintingSaving.FileSaveAction.Nothing;

                default:
                    throw new EnumCaseNotImplementedException(x);
            }
        }

        #endregion

        #region Invoices

        /// <summary>
        /// Null is returned as null without entering the switch, and only a present value is
        /// checked against the four cases. For example, InvoiceFilterSubject.OrderDate maps to
        /// FilterSubject.OrderDate, while an out-of-range number throws.
        /// </summary>
        public static FilterSubject? ToDomain(this InvoiceFilter.InvoiceFilterSubject? x)
        {
            if (x == null)
                return default(FilterSubject?);

            switch (x.Value)
            {
                case InvoiceFilter.InvoiceFilterSubject.None:
                    return FilterSubject.None;
                case InvoiceFilter.InvoiceFilterSubject.EntryDate:
                    return FilterSubject.EntryDate;
                case InvoiceFilter.InvoiceFilterSubject.OrderDate:
                    return FilterSubject.OrderDate;
                case InvoiceFilter.InvoiceFilterSubject.DeliveryDate:
                    return FilterSubject.DeliveryDate;

                default:
                    throw new EnumCaseNotImplementedException(x);
            }
        }

        /// <summary>
        /// Keeps the same null pass-through as the subject mapping, so a null that is read and then
        /// written back stays null.
        /// </summary>
        public static InvoiceFilter.InvoiceFilterSubject? FromDomain(this FilterSubject? x)
        {
            if (x == null)
                return default(InvoiceFilter.InvoiceFilterSubject?);

            switch (x.Value)
            {
                case FilterSubject.None:
                    return InvoiceFilter.InvoiceFilterSubject.None;
                case FilterSubject.EntryDate:
                    return InvoiceFilter.InvoiceFilterSubject.EntryDate;
                case FilterSubject.OrderDate:
                    return InvoiceFilter.InvoiceFilterSubject.OrderDate;
                case FilterSubject.DeliveryDate:
                    return InvoiceFilter.InvoiceFilterSubject.DeliveryDate;

                default:
                    throw new EnumCaseNotImplementedException(x);
            }
        }

        /// <summary>
        /// Has the same shape as the subject mapping, over the eight filter types: null comes back
        /// as null and an unmatched number throws.
        /// </summary>
        public static FilterType? ToDomain(this InvoiceFilter.InvoiceFilterType? x)
        {
            if (x == null)
                return default(FilterType?);

            switch (x.Value)
            {
                case InvoiceFilter.InvoiceFilterType.MostRecent:
                    return FilterType.MostRecent;
                case InvoiceFilter.InvoiceFilterType.MonthToDate:
                    return FilterType.MonthToDate;
                case InvoiceFilter.InvoiceFilterType.QuarterToDate:
                    return FilterType.QuarterToDate;
                case InvoiceFilter.InvoiceFilterType.YearToDate:
                    return FilterType.YearToDate;
                case InvoiceFilter.InvoiceFilterType.Month:
                    return FilterType.Month;
                case InvoiceFilter.InvoiceFilterType.Quarter:
                    return FilterType.Quarter;
                case InvoiceFilter.InvoiceFilterType.Year:
                    return FilterType.Year;
                case InvoiceFilter.InvoiceFilterType.CustomDate:
                    return FilterType.CustomDate;

                default:
                    throw new EnumCaseNotImplementedException(x);
            }
        }

        public static InvoiceFilter.InvoiceFilterType? FromDomain(this FilterType? x)
        {
            if (x == null)
                return default(InvoiceFilter.InvoiceFilterType?);

            switch (x.Value)
            {
                case FilterType.MostRecent:
                    return InvoiceFilter.InvoiceFilterType.MostRecent;
                case FilterType.MonthToDate:
                    return InvoiceFilter.InvoiceFilterType.MonthToDate;
                case FilterType.QuarterToDate:
                    return InvoiceFilter.InvoiceFilterType.QuarterToDate;
                case FilterType.YearToDate:
                    return InvoiceFilter.InvoiceFilterType.YearToDate;
                case FilterType.Month:
                    return InvoiceFilter.InvoiceFilterType.Month;
                case FilterType.Quarter:
                    return InvoiceFilter.InvoiceFilterType.Quarter;
                case FilterType.Year:
                    return InvoiceFilter.InvoiceFilterType.Year;
                case FilterType.CustomDate:
                    return InvoiceFilter.InvoiceFilterType.CustomDate;

                default:
                    throw new EnumCaseNotImplementedException(x);
            }
        }

        #endregion

        #region Local Store

        /// <summary>
        /// Unlike every other key here, this one has no slash-separated group and starts with two
        /// underscores, which keeps it apart from the option groups.
        /// </summary>
        public static readonly StoreEntry<int> LocalOptionsVersion = new StoreEntry<int>("__LocalOptionsVersion");
        #endregion

        #region Installation

        public static class Installation
        {
            /// <summary>
            /// The version of the writer; this can be used to detect version upgrades.
            /// </summary>
            public static readonly StoreEntry<Version> ProgramVersion = new StoreEntry<Version>("Installation/ProgramVersion");

            #region Identifiers

            /// <summary>
            /// Two separate identifiers are kept, a Guid and an InstallationMachineIdentifier, each
            /// under its own key.
            /// </summary>
            public static readonly StoreEntry<Guid> MachineTelemetryId = new StoreEntry<Guid>("Installation/MachineTelemetryId");
            public static readonly StoreEntry<InstallationMachineIdentifier> MachineId = new StoreEntry<InstallationMachineIdentifier>("Installation/MachineId");

            #endregion
        }

        #endregion

        #region Backup and Restore

        /// <summary>
        /// The two flags and the path are independent entries, so nothing here requires
        /// AutoSavePath to be set when EnableAutoSave is true.
        /// </summary>
        public static class BackupRestore
        {
            public static readonly StoreEntry<bool> EnableAutoSave = new StoreEntry<bool>("BackupRestore/EnableAutoSave");
            public static readonly StoreEntry<string> AutoSavePath = new StoreEntry<string>("BackupRestore/AutoSavePath");

            public static readonly StoreEntry<bool> EnableAutoRestorePrompt = new StoreEntry<bool>("BackupRestore/EnableAutoRestorePrompt");
        }

        #endregion

        #region Printing and Saving

        public static class PrintingSaving
        {
            /// <summary>
            /// This is the store-side twin of the domain save action, and OpenFile = 0 also makes
            /// it default(FileSaveAction).
            /// </summary>
            public enum FileSaveAction
            {
                OpenFile = 0,
                OpenFolder = 1,
                Nothing = 2,
            }

            /// <summary>
            /// PDF and XLSX output each keep their own save action under separate keys, so changing
            /// one leaves the other untouched.
            /// </summary>
            public static readonly StoreEntry<FileSaveAction> PdfFileSaveAction = new StoreEntry<FileSaveAction>("PrintingSaving/PdfFileSaveAction");
            public static readonly StoreEntry<FileSaveAction> XlsxFileSaveAction = new StoreEntry<FileSaveAction>("PrintingSaving/XlsxFileSaveAction");
        }

        #endregion

        #region Invoice Filter

        /// <summary>
        /// Inside this class the names FilterSubject and FilterType refer to the entry fields
        /// declared here, so code placed here that needs the domain enums of those names must
        /// qualify them.
        /// </summary>
        public static class InvoiceFilter
        {
            /// <summary>
            /// None is an explicit member at 0 and is distinct from the null that the nullable
            /// entry can hold; the mapping methods keep the two apart.
            /// </summary>
            public enum InvoiceFilterSubject
            {
                None = 0,
                EntryDate = 1,
                OrderDate = 2,
                DeliveryDate = 3,
            }

            public static readonly StoreEntry<InvoiceFilterSubject?> FilterSubject = new StoreEntry<InvoiceFilterSubject?>("InvoiceFilter/FilterSubject");

            public enum InvoiceFilterType
            {
                MostRecent = 0,
                MonthToDate = 1,
                QuarterToDate = 2,
                YearToDate = 3,
                Month = 4,
                Quarter = 5,
                Year = 6,
                CustomDate = 7,
            }

            public static readonly StoreEntry<InvoiceFilterType?> FilterType = new StoreEntry<InvoiceFilterType?>("InvoiceFilter/FilterType");
            /// <summary>
            /// This nullable count is stored on its own, and nothing in this class checks its range
            /// or ties it to FilterType.
            /// </summary>
            public static readonly StoreEntry<int?> MostRecentCount = new StoreEntry<int?>("InvoiceFilter/MostRecentCount");
        }

        #endregion

        #region Time Attendance

        public static class TimeAttendance
        {
            public static readonly StoreEntry<bool> ExpandHearings = new StoreEntry<bool>("TimeAttendance/ExpandHearings");

            public static class List
            {
                /// <summary>
                /// Date is the only member, so ColumnToSort here holds either Date or null.
                /// </summary>
                public enum Column
                {
                    Date = 0,
                }
                /// <summary>
                /// Column resolves to this List's own nested enum, not Invoice.List.Column, because
                /// each List class declares its own Column.
                /// </summary>
                public static readonly StoreEntry<Column?> ColumnToSort = new StoreEntry<Column?>("TimeAttendance/List/ColumnToSort");
                /// <summary>
                /// The direction in which the column is sorted.
                /// </summary>
                public static readonly StoreEntry<ColumnSortDirection?> ColumnSortDirection = new StoreEntry<ColumnSortDirection?>("TimeAttendance/List/ColumnSortDirection");
            }
        }

        #endregion

        #region Invoice

        public static class Invoice
        {
            public static class List
            {
                /// <summary>
                /// Fifteen members are numbered 0 to 14 without gaps; giving a new column the next
                /// number leaves every existing number unchanged.
                /// </summary>
                public enum Column
                {
                    Number = 0,
                    Type = 1,
                    EntryDate = 2,
                    OrderDate = 3,
                    DeliveryDate = 4,
                    CaseNumber = 5,
                    PageCount = 6,
                    AmountTotal = 7,
                    AmountPaid = 8,
                    AmountDue = 9,
                    BilledToName = 10,
                    BilledToFirm = 11,
                    BilledToLocation = 12,
                    Plaintiff = 13,
                    Defendant = 14,
                }
                /// <summary>
                /// Uses the same key shape as the TimeAttendance list but under "Invoice/List/", so
                /// the two lists' sort settings never overwrite each other.
                /// </summary>
                public static readonly StoreEntry<Column?> ColumnToSort = new StoreEntry<Column?>("Invoice/List/ColumnToSort");
                /// <summary>
                /// The direction in which the column is sorted.
                /// </summary>
                public static readonly StoreEntry<ColumnSortDirection?> ColumnSortDirection = new StoreEntry<ColumnSortDirection?>("Invoice/List/ColumnSortDirection");
            }
        }

        #endregion

        #region Column Sort

        /// <summary>
        /// Both list sort entries share this enum. Descending = 0 makes it
        /// default(ColumnSortDirection), while the entries' nullable type keeps null as a separate
        /// state.
        /// </summary>
        public enum ColumnSortDirection
        {
            Descending = 0,
            Ascending = 1
        }

        #endregion
    }
}
