#nullable enable

using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;
using ZALDERIX.Domain;
using ZALDERIX.Domain.Models;
using ZALDERIX.Domain.Models.Settings.Invoices;
using DomainInvoice = ZALDERIX.Domain.Models.Invoice;

namespace ZALDERIX.Data.PersistenceStores
{
    /// <summary>
    /// Static holder with no instance state. The StoreEntry fields are static readonly, so each key
    /// object is created once, when the class is first used, and shared by every caller.
    /// </summary>
    public static class RoamingOptions
    {
        #region Enum Extensions

        #region Invoice.TaxRoundingMethod

        /// <summary>
        /// Converts by member name, not by number. An arm is chosen by the stored member and
        /// returns the domain member with the same name, so the two enums may number their members
        /// differently. A cast of an undefined integer, such as (TaxRoundingMethod)7, matches no
        /// named arm and throws.
        /// </summary>
        public static Domain.Models.Settings.Invoices.TaxRoundingMethod ToDomain
            (this RoamingOptions.Invoice.TaxRoundingMethod x) =>
            x switch
            {
                RoamingOptions.Invoice.TaxRoundingMethod.Nearest => Domain.Models.Settings.Invoices.TaxRoundingMethod.Nearest,
                RoamingOptions.Invoice.TaxRoundingMethod.Down => Domain.Models.Settings.Invoices.TaxRoundingMethod.Down,
                RoamingOptions.Invoice.TaxRoundingMethod.Up => Domain.Models.Settings.Invoices.TaxRoundingMethod.Up,
                _ => throw new EnumCaseNotImplementedException(x)
            };

        public static RoamingOptions.Invoice.TaxRoundingMethod FromDomain
            (this Domain.Models.Settings.Invoices.TaxRoundingMethod x) =>
            x switch
            {
                Domain.Models.Settings.Invoices.TaxRoundingMethod.Nearest => RoamingOptions.Invoice.TaxRoundingMethod.Nearest,
                Domain.Models.Settings.Invoices.TaxRoundingMethod.Down => RoamingOptions.Invoice.TaxRoundingMethod.Down,
                Domain.Models.Settings.Invoices.TaxRoundingMethod.Up => RoamingOptions.Invoice.TaxRoundingMethod.Up,
                _ => throw new EnumCaseNotImplementedException(x)
            };

        #endregion



        #region Invoice.AddressKind

        /// <summary>
        /// Two-way mapping for the address choice. Inside RoamingOptions, the name Invoice binds to
        /// the nested settings class, so the store enum is written as
        /// RoamingOptions.Invoice.AddressKind and the domain enum as fully qualified
        /// Domain.Models.Settings.Invoices.AddressKind to keep the two apart.
        /// </summary>
        public static Domain.Models.Settings.Invoices.AddressKind ToDomain
            (this RoamingOptions.Invoice.AddressKind x) =>
            x switch
            {
                RoamingOptions.Invoice.AddressKind.Personal => Domain.Models.Settings.Invoices.AddressKind.Personal,
                RoamingOptions.Invoice.AddressKind.Business => Domain.Models.Settings.Invoices.AddressKind.Business,
                _ => throw new EnumCaseNotImplementedException(x),
            };

        /// <summary>
        /// Every domain AddressKind member needs an arm here. Any other value, including one cast
        /// from an integer, reaches the discard arm and throws.
        /// </summary>
        public static RoamingOptions.Invoice.AddressKind FromDomain
            (this Domain.Models.Settings.Invoices.AddressKind x) =>
            x switch
            {
                Domain.Models.Settings.Invoices.AddressKind.Personal => RoamingOptions.Invoice.AddressKind.Personal,
                Domain.Models.Settings.Invoices.AddressKind.Business => RoamingOptions.Invoice.AddressKind.Business,
                _ => throw new EnumCaseNotImplementedException(x),
            };

        #endregion

        

        #region Invoice.SignatureDateKind

        /// <summary>
        /// Maps all four signature-date choices by name. None is matched like any other member and
        /// is not treated as missing data.
        /// </summary>
        public static Domain.Models.Settings.Invoices.SignatureDateKind ToDomain
            (this RoamingOptions.Invoice.SignatureDateKind x) =>
            x switch
            {
                RoamingOptions.Invoice.SignatureDateKind.None => Domain.Models.Settings.Invoices.SignatureDateKind.None,
                RoamingOptions.Invoice.SignatureDateKind.Today => Domain.Models.Settings.Invoices.SignatureDateKind.Today,
                RoamingOptions.Invoice.SignatureDateKind.Entry => Domain.Models.Settings.Invoices.SignatureDateKind.Entry,
                RoamingOptions.Invoice.SignatureDateKind.Delivery => Domain.Models.Settings.Invoices.SignatureDateKind.Delivery,
                _ => throw new EnumCaseNotImplementedException(x)
            };

        public static RoamingOptions.Invoice.SignatureDateKind FromDomain
            (this Domain.Models.Settings.Invoices.SignatureDateKind x) =>
            x switch
            {
                Domain.Models.Settings.Invoices.SignatureDateKind.None => RoamingOptions.Invoice.SignatureDateKind.None,
                Domain.Models.Settings.Invoices.SignatureDateKind.Today => RoamingOptions.Invoice.SignatureDateKind.Today,
                Domain.Models.Settings.Invoices.SignatureDateKind.Entry => RoamingOptions.Invoice.SignatureDateKind.Entry,
                Domain.Models.Settings.Invoices.SignatureDateKind.Delivery => RoamingOptions.Invoice.SignatureDateKind.Delivery,
                _ => throw new EnumCaseNotImplementedException(x)
            };

        #endregion



        #region Invoice.CaseKind

        /// <summary>
        /// The return type uses the DomainInvoice alias because the unqualified Invoice here means
        /// RoamingOptions.Invoice. The arms write the same domain type out in full as
        /// Domain.Models.Invoice.CaseKind.
        /// </summary>
        public static DomainInvoice.CaseKind ToDomain
            (this RoamingOptions.Invoice.CaseKind x) =>
            x switch
            {
                RoamingOptions.Invoice.CaseKind.Criminal => Domain.Models.Invoice.CaseKind.Criminal,
                RoamingOptions.Invoice.CaseKind.Civil => Domain.Models.Invoice.CaseKind.Civil,
                _ => throw new EnumCaseNotImplementedException(x),
            };

        /// <summary>
        /// Turns a domain case kind into the store enum. The receiver type DomainInvoice.CaseKind
        /// is what separates this FromDomain overload from the others that have the same name.
        /// </summary>
        public static RoamingOptions.Invoice.CaseKind FromDomain
            (this DomainInvoice.CaseKind x) =>
            x switch
            {
                DomainInvoice.CaseKind.Criminal => RoamingOptions.Invoice.CaseKind.Criminal,
                DomainInvoice.CaseKind.Civil => RoamingOptions.Invoice.CaseKind.Civil,
                _ => throw new EnumCaseNotImplementedException(x),
            };

        #endregion

        #region Invoice.AO44.AO44TaxIdKind

        /// <summary>
        /// The unqualified return type AO44TaxIdKind resolves through the using directive to the
        /// domain enum. The store enum with the same name is nested in Invoice.AO44 and is not in
        /// scope here, which is why the parameter is fully qualified.
        /// </summary>
        public static AO44TaxIdKind ToDomain
            (this RoamingOptions.Invoice.AO44.AO44TaxIdKind x) =>
            x switch
            {
                RoamingOptions.Invoice.AO44.AO44TaxIdKind.None => Domain.Models.Settings.Invoices.AO44TaxIdKind.None,
                RoamingOptions.Invoice.AO44.AO44TaxIdKind.SSN => Domain.Models.Settings.Invoices.AO44TaxIdKind.SSN,
                RoamingOptions.Invoice.AO44.AO44TaxIdKind.EIN => Domain.Models.Settings.Invoices.AO44TaxIdKind.EIN,
                _ => throw new EnumCaseNotImplementedException(x)
            };

        /// <summary>
        /// Maps the three AO44 tax-id choices by name. The domain enum's numbering does not affect
        /// the result.
        /// </summary>
        public static RoamingOptions.Invoice.AO44.AO44TaxIdKind FromDomain
            (this Domain.Models.Settings.Invoices.AO44TaxIdKind x) =>
            x switch
            {
                Domain.Models.Settings.Invoices.AO44TaxIdKind.None => RoamingOptions.Invoice.AO44.AO44TaxIdKind.None,
                Domain.Models.Settings.Invoices.AO44TaxIdKind.SSN => RoamingOptions.Invoice.AO44.AO44TaxIdKind.SSN,
                Domain.Models.Settings.Invoices.AO44TaxIdKind.EIN => RoamingOptions.Invoice.AO44.AO44TaxIdKind.EIN,
                _ => throw new EnumCaseNotImplementedException(x)
            };

        #endregion

        #region Invoice.CJA24.CJA24TaxIdKind

        /// <summary>
        /// CJA24 has a fourth choice, AOEmployeeId, so its numbers differ from AO44: SSN is 2 here
        /// but 1 in the AO44 store enum. The two enums must not be cast into each other, and this
        /// mapping goes by name only.
        /// </summary>
        public static CJA24TaxIdKind ToDomain
            (this RoamingOptions.Invoice.CJA24.CJA24TaxIdKind x) =>
            x switch
            {
                RoamingOptions.Invoice.CJA24.CJA24TaxIdKind.None => Domain.Models.Settings.Invoices.CJA24TaxIdKind.None,
                RoamingOptions.Invoice.CJA24.CJA24TaxIdKind.AOEmployeeId => Domain.Models.Settings.Invoices.CJA24TaxIdKind.AOEmployeeId,
                RoamingOptions.Invoice.CJA24.CJA24TaxIdKind.SSN => Domain.Models.Settings.Invoices.CJA24TaxIdKind.SSN,
                RoamingOptions.Invoice.CJA24.CJA24TaxIdKind.EIN => Domain.Models.Settings.Invoices.CJA24TaxIdKind.EIN,
                _ => throw new EnumCaseNotImplementedException(x)
            };

        public static RoamingOptions.Invoice.CJA24.CJA24TaxIdKind FromDomain
            (this Domain.Models.Settings.Invoices.CJA24TaxIdKind x) =>
            x switch
            {
                Domain.Models.Settings.Invoices.CJA24TaxIdKind.None => RoamingOptions.Invoice.CJA24.CJA24TaxIdKind.None,
                Domain.Models.Settings.Invoices.CJA24TaxIdKind.AOEmployeeId => RoamingOptions.Invoice.CJA24.CJA24TaxIdKind.AOEmployeeId,
                Domain.Models.Settings.Invoices.CJA24TaxIdKind.SSN => RoamingOptions.Invoice.CJA24.CJA24TaxIdKind.SSN,
                Domain.Models.Settings.Invoices.CJA24TaxIdKind.EIN => RoamingOptions.Invoice.CJA24.CJA24TaxIdKind.EIN,
                _ => throw new EnumCaseNotImplementedException(x)
            };

        #endregion

        #endregion



        #region main options

        /// <summary>
        /// The leading double underscore sets this key and the next one apart from the user-setting
        /// keys below, which have no such prefix.
        /// </summary>
        public static readonly StoreEntry<int> RoamingOptionsVersion = new StoreEntry<int>("__RoamingOptionsVersion");
        public static readonly StoreEntry<RoamingDatabaseIdentifier> RoamingDatabaseIdentifier = new StoreEntry<RoamingDatabaseIdentifier>("__RoamingDatabaseIdentifier");
        /// <summary>
        /// One key holds the whole list. Changes are made by reading the list, editing it and
        /// storing it again under "Certifications", not by writing items one at a time.
        /// </summary>
        public static readonly StoreEntry<List<Certification>> Certifications = new StoreEntry<List<Certification>>("Certifications");

        /// <summary>
        /// List item for the Certifications entry. Both properties are nullable, so a stored item
        /// may lack a name or a date.
        /// </summary>
        public sealed class Certification
        {
            /// <summary>
            /// The JsonPropertyName attribute fixes the JSON name that System.Text.Json reads and
            /// writes. Renaming the C# property would not change the stored field, while editing
            /// this string would stop existing data from binding.
            /// </summary>
            [JsonPropertyName("Name")]
            public string? Name { get; set; }

            /// <summary>
            /// DateOnly holds a date with no time part. The nullable type lets an item with no date
            /// round-trip as null instead of a default date.
            /// </summary>
            [JsonPropertyName("Date")]
            public DateOnly? Date { get; set; }
        }

        /// <summary>
        /// Duty-district settings. Field names and key strings do not always match here, so the key
        /// string is what identifies stored data, not the field name.
        /// </summary>
        public static class FederalDistrictInformation
        {
            /// <summary>
            /// Stores free text under the key ".../DutyDistrict", while the typed district on the
            /// next line uses ".../DutyDistrictCode". Swapping the two keys would read existing
            /// text as a FederalDistrict, or the other way round.
            /// </summary>
            public static readonly StoreEntry<string> UserProvidedDutyDistrictName = new StoreEntry<string>("FederalDistrictInformation/DutyDistrict");
            public static readonly StoreEntry<FederalDistrict> DutyDistrict = new StoreEntry<FederalDistrict>("FederalDistrictInformation/DutyDistrictCode");
            public static readonly StoreEntry<string> DutyStation = new StoreEntry<string>("FederalDistrictInformation/DutyStation");
            /// <summary>
            /// A bool under the same "FederalDistrictInformation/" prefix as the three entries
            /// above.
            /// </summary>
            public static readonly StoreEntry<bool> TourOfDuty = new StoreEntry<bool>("FederalDistrictInformation/TourOfDuty");
        }

        /// <summary>
        /// Three string keys for identifiers. The store enums AO44TaxIdKind and CJA24TaxIdKind have
        /// members with the same names as these fields.
        /// </summary>
        public static class TaxIdentifiers
        {
            public static readonly StoreEntry<string> AOEmployeeId = new StoreEntry<string>("TaxIdentifiers/AOEmployeeId");
            public static readonly StoreEntry<string> SSN = new StoreEntry<string>("TaxIdentifiers/SSN");
            public static readonly StoreEntry<string> EIN = new StoreEntry<string>("TaxIdentifiers/EIN");
        }

        /// <summary>
        /// Holds one string key under the "TimeAttendance/" prefix.
        /// </summary>
        public static class TimeAttendance
        {
            public static readonly StoreEntry<string> DefaultCity = new StoreEntry<string>("TimeAttendance/DefaultCity");
        }

        /// <summary>
        /// Contact settings for the personal address. The sibling BusinessContact class uses the
        /// same sub-key names under the "BusinessContact/" prefix instead.
        /// </summary>
        public static class PersonalContact
        {
            /// <summary>
            /// Display options for the personal contact. AllCaps and Suffix are found only here;
            /// the business side keeps just Title.
            /// </summary>
            public static class Display
            {
                public static readonly StoreEntry<bool> AllCaps = new StoreEntry<bool>("PersonalContact/Display/AllCaps");
                public static readonly StoreEntry<string> Suffix = new StoreEntry<string>("PersonalContact/Display/Suffix");
                public static readonly StoreEntry<string> Title = new StoreEntry<string>("PersonalContact/Display/Title");
            }

            /// <summary>
            /// Eight string fields. Each key is the class path with "/" in place of the dot, for
            /// example PersonalContact/Address/Zip.
            /// </summary>
            public static class Address
            {
                public static readonly StoreEntry<string> Address1 = new StoreEntry<string>("PersonalContact/Address/Address1");
                public static readonly StoreEntry<string> Address2 = new StoreEntry<string>("PersonalContact/Address/Address2");
                public static readonly StoreEntry<string> City = new StoreEntry<string>("PersonalContact/Address/City");
                public static readonly StoreEntry<string> State = new StoreEntry<string>("PersonalContact/Address/State");
                public static readonly StoreEntry<string> Zip = new StoreEntry<string>("PersonalContact/Address/Zip");
                public static readonly StoreEntry<string> Phone = new StoreEntry<string>("PersonalContact/Address/Phone");
                public static readonly StoreEntry<string> Fax = new StoreEntry<string>("PersonalContact/Address/Fax");
                public static readonly StoreEntry<string> Email = new StoreEntry<string>("PersonalContact/Address/Email");
            }
        }

        /// <summary>
        /// Mirrors PersonalContact. Keeping the keys apart means a business address never replaces
        /// the personal one.
        /// </summary>
        public static class BusinessContact
        {
            public static class Display
            {
                public static readonly StoreEntry<string> Title = new StoreEntry<string>("BusinessContact/Display/Title");
            }

            /// <summary>
            /// The same eight address fields as the personal address, under
            /// "BusinessContact/Address/" keys.
            /// </summary>
            public static class Address
            {
                public static readonly StoreEntry<string> Address1 = new StoreEntry<string>("BusinessContact/Address/Address1");
                public static readonly StoreEntry<string> Address2 = new StoreEntry<string>("BusinessContact/Address/Address2");
                public static readonly StoreEntry<string> City = new StoreEntry<string>("BusinessContact/Address/City");
                public static readonly StoreEntry<string> State = new StoreEntry<string>("BusinessContact/Address/State");
                public static readonly StoreEntry<string> Zip = new StoreEntry<string>("BusinessContact/Address/Zip");
                public static readonly StoreEntry<string> Phone = new StoreEntry<string>("BusinessContact/Address/Phone");
                public static readonly StoreEntry<string> Fax = new StoreEntry<string>("BusinessContact/Address/Fax");
                public static readonly StoreEntry<string> Email = new StoreEntry<string>("BusinessContact/Address/Email");
            }
        }

        /// <summary>
        /// Invoice settings for each form, plus the four enums that the forms share. AO44, CJA24,
        /// SF1034 and Private each keep their own AddressKind and Description keys, so a choice
        /// made for one form does not carry over to another.
        /// </summary>
        public static class Invoice
        {
            /// <summary>
            /// AO44 settings. This is the only group with both a TaxRoundingMethod and a TaxRate.
            /// </summary>
            public static class AO44
            {
                public static readonly StoreEntry<AO44TaxIdKind> TaxIdKind = new StoreEntry<AO44TaxIdKind>("Invoice/AO44/TaxIdKind");
                public static readonly StoreEntry<bool> ShowAllPageRates = new StoreEntry<bool>("Invoice/AO44/ShowAllPageRates");
                /// <summary>
                /// Stored as decimal, so a rate such as 0.0825 keeps its exact base-10 digits. A
                /// double could not hold all such values exactly.
                /// </summary>
                public static readonly StoreEntry<decimal> TaxRate = new StoreEntry<decimal>("Invoice/AO44/TaxRate");
                /// <summary>
                /// Invoice.TaxRoundingMethod here means RoamingOptions.Invoice.TaxRoundingMethod,
                /// which the enum extensions above convert to and from the domain value.
                /// </summary>
                public static readonly StoreEntry<Invoice.TaxRoundingMethod> TaxRoundingMethod = new StoreEntry<Invoice.TaxRoundingMethod>("Invoice/AO44/TaxRoundingMethod");
                public static readonly StoreEntry<Invoice.AddressKind> AddressKind = new StoreEntry<Invoice.AddressKind>("Invoice/AO44/AddressKind");
                public static readonly StoreEntry<Invoice.SignatureDateKind> SignatureDateKind = new StoreEntry<Invoice.SignatureDateKind>("Invoice/AO44/SignatureDateKind");
                public static readonly StoreEntry<string> Signature = new StoreEntry<string>("Invoice/AO44/Signature");
                public static readonly StoreEntry<string> Description = new StoreEntry<string>("Invoice/AO44/Description");
                public static readonly StoreEntry<Invoice.CaseKind> CaseKind = new StoreEntry<Invoice.CaseKind>("Invoice/AO44/CaseKind");

                /// <summary>
                /// None is 0, which makes it default(AO44TaxIdKind).
                /// </summary>
                public enum AO44TaxIdKind
                {
                    None = 0,
                    SSN = 1,
                    EIN = 2,
                }
            }

            /// <summary>
            /// CJA24 settings. They match AO44 except that CJA24 has no tax rate, rounding or
            /// page-rate entries.
            /// </summary>
            public static class CJA24
            {
                /// <summary>
                /// A distinct key from AO44's TaxIdKind. It also has a different enum, which adds
                /// AOEmployeeId.
                /// </summary>
                public static readonly StoreEntry<CJA24TaxIdKind> TaxIdKind = new StoreEntry<CJA24TaxIdKind>("Invoice/CJA24/TaxIdKind");
                public static readonly StoreEntry<Invoice.AddressKind> AddressKind = new StoreEntry<Invoice.AddressKind>("Invoice/CJA24/AddressKind");
                public static readonly StoreEntry<Invoice.CaseKind> CaseKind = new StoreEntry<Invoice.CaseKind>("Invoice/CJA24/CaseKind");
                public static readonly StoreEntry<Invoice.SignatureDateKind> SignatureDateKind = new StoreEntry<Invoice.SignatureDateKind>("Invoice/CJA24/SignatureDateKind");
                public static readonly StoreEntry<string> Signature = new StoreEntry<string>("Invoice/CJA24/Signature");
                public static readonly StoreEntry<string> Description = new StoreEntry<string>("Invoice/CJA24/Description");

                /// <summary>
                /// Explicit values pin each member's number no matter what order the members are
                /// declared in. None = 0 is the default for the type.
                /// </summary>
                public enum CJA24TaxIdKind
                {
                    None = 0,
                    AOEmployeeId = 1,
                    SSN = 2,
                    EIN = 3,
                }
            }

            /// <summary>
            /// SF1034 settings. Approval and certification names are split into AttorneyPayee and
            /// DefenderPayee groups, and each group has its own keys.
            /// </summary>
            public static class SF1034
            {
                public static readonly StoreEntry<Invoice.AddressKind> AddressKind = new StoreEntry<Invoice.AddressKind>("Invoice/SF1034/AddressKind");
                public static readonly StoreEntry<string> Description = new StoreEntry<string>("Invoice/SF1034/Description");
                public static readonly StoreEntry<Invoice.CaseKind> CaseKind = new StoreEntry<Invoice.CaseKind>("Invoice/SF1034/CaseKind");

                /// <summary>
                /// Six name and title pairs, all under "Invoice/SF1034/AttorneyPayee/".
                /// </summary>
                public static class AttorneyPayee
                {
                    public static readonly StoreEntry<string> Approver = new StoreEntry<string>("Invoice/SF1034/AttorneyPayee/Approver");
                    public static readonly StoreEntry<string> ApproverTitle = new StoreEntry<string>("Invoice/SF1034/AttorneyPayee/ApproverTitle");
                    public static readonly StoreEntry<string> CertifyingOfficer = new StoreEntry<string>("Invoice/SF1034/AttorneyPayee/CertifyingOfficer");
                    public static readonly StoreEntry<string> CertifyingOfficerTitle = new StoreEntry<string>("Invoice/SF1034/AttorneyPayee/CertifyingOfficerTitle");
                    public static readonly StoreEntry<string> PerName = new StoreEntry<string>("Invoice/SF1034/AttorneyPayee/PerName");
                    public static readonly StoreEntry<string> PerTitle = new StoreEntry<string>("Invoice/SF1034/AttorneyPayee/PerTitle");
                }

                /// <summary>
                /// Holds the six attorney fields under its own prefix, plus three entries that only
                /// this payee has.
                /// </summary>
                public static class DefenderPayee
                {
                    public static readonly StoreEntry<string> Approver = new StoreEntry<string>("Invoice/SF1034/DefenderPayee/Approver");
                    public static readonly StoreEntry<string> ApproverTitle = new StoreEntry<string>("Invoice/SF1034/DefenderPayee/ApproverTitle");
                    public static readonly StoreEntry<string> CertifyingOfficer = new StoreEntry<string>("Invoice/SF1034/DefenderPayee/CertifyingOfficer");
                    public static readonly StoreEntry<string> CertifyingOfficerTitle = new StoreEntry<string>("Invoice/SF1034/DefenderPayee/CertifyingOfficerTitle");
                    public static readonly StoreEntry<string> PerName = new StoreEntry<string>("Invoice/SF1034/DefenderPayee/PerName");
                    public static readonly StoreEntry<string> PerTitle = new StoreEntry<string>("Invoice/SF1034/DefenderPayee/PerTitle");
                    /// <summary>
                    /// Kept as a string, so its value is stored as it is entered, without parsing.
                    /// </summary>
                    public static readonly StoreEntry<string> AccountingClassificationCode = new StoreEntry<string>("Invoice/SF1034/DefenderPayee/AccountingClassificationCode");
                    public static readonly StoreEntry<string> PsName = new StoreEntry<string>("Invoice/SF1034/DefenderPayee/PsName");
                    public static readonly StoreEntry<string> PsTitle = new StoreEntry<string>("Invoice/SF1034/DefenderPayee/PsTitle");
                }
            }

            /// <summary>
            /// Settings for private invoices. There is no CaseKind entry here, unlike AO44, CJA24
            /// and SF1034.
            /// </summary>
            public static class Private
            {
                public static readonly StoreEntry<Invoice.AddressKind> AddressKind = new StoreEntry<Invoice.AddressKind>("Invoice/Private/AddressKind");
                public static readonly StoreEntry<string> Description = new StoreEntry<string>("Invoice/Private/Description");
                /// <summary>
                /// Its own decimal key, separate from Invoice/AO44/TaxRate, so the two rates can
                /// differ.
                /// </summary>
                public static readonly StoreEntry<decimal> TaxRate = new StoreEntry<decimal>("Invoice/Private/TaxRate");
            }

            /// <summary>
            /// Shared by every form group above. Personal = 0 is the default value of the type.
            /// </summary>
            public enum AddressKind
            {
                Personal = 0,
                Business = 1,
            }

            /// <summary>
            /// Criminal = 0 is default(CaseKind). It is converted by the CaseKind extensions at the
            /// top of the class.
            /// </summary>
            public enum CaseKind
            {
                Criminal = 0,
                Civil = 1,
            }

            /// <summary>
            /// Four choices with fixed numbers 0–3. Both SignatureDateKind switches list all four.
            /// </summary>
            public enum SignatureDateKind
            {
                None = 0,
                Today = 1,
                Entry = 2,
                Delivery = 3,
            }

            /// <summary>
            /// Nearest = 0 is the default. Down and Up are 1 and 2, and the extensions map them by
            /// name.
            /// </summary>
            public enum TaxRoundingMethod
            {
                Nearest = 0,
                Down = 1,
                Up = 2,
            }
        }

        /// <summary>
        /// Only the federal group has an entry here, and it holds one key.
        /// </summary>
        public static class TranscriptRates
        {
            public static class Federal
            {
                /// <summary>
                /// The field is named Default, but its key ends in "DefaultGroup", which matches
                /// the TranscriptRateGroupId type.
                /// </summary>
                public static readonly StoreEntry<TranscriptRateGroupId> Default = new StoreEntry<TranscriptRateGroupId>("TranscriptRates/Federal/DefaultGroup");
            }
        }

        /// <summary>
        /// Report options. The enums declared here have no converters in this class, so they are
        /// used as the store types directly.
        /// </summary>
        public static class Reports
        {
            /// <summary>
            /// Sort, source and district-filter options for the gross receipts report.
            /// </summary>
            public static class GrossReceipts
            {
                public static readonly StoreEntry<GrossReceiptsSortBy> SortBy = new StoreEntry<GrossReceiptsSortBy>("Reports/GrossReceipts/SortBy");
                public static readonly StoreEntry<GrossReceiptsIncludeInvoicesFrom> IncludeInvoicesFrom = new StoreEntry<GrossReceiptsIncludeInvoicesFrom>("Reports/GrossReceipts/IncludeInvoicesFrom");
                /// <summary>
                /// The field name says FederalDutyDistrict, but the key says DutyDistrict. The two
                /// entries below use this key as their prefix.
                /// </summary>
                public static readonly StoreEntry<bool> FilterSpecificFederalDutyDistrict = new StoreEntry<bool>("Reports/GrossReceipts/FilterSpecificDutyDistrict");
                /// <summary>
                /// A FederalDistrict value nested under the filter flag's key path. The same layout
                /// is used again under CollectionsLedger with its own prefix.
                /// </summary>
                public static readonly StoreEntry<FederalDistrict> FederalDutyDistrictCode = new StoreEntry<FederalDistrict>("Reports/GrossReceipts/FilterSpecificDutyDistrict/DutyDistrict");
                public static readonly StoreEntry<bool> IncludeUnsetDutyDistricts = new StoreEntry<bool>("Reports/GrossReceipts/FilterSpecificDutyDistrict/IncludeUnsetDutyDistricts");

                /// <summary>
                /// Official is 0 here, while ExpenseLedgerOfficialOrPrivate below has
                /// OfficialAndPrivate as 0. Members with the same name do not share numbers across
                /// these enums, so they must not be cast from one to the other.
                /// </summary>
                public enum GrossReceiptsIncludeInvoicesFrom
                {
                    Official = 0,
                    Private = 1,
                    OfficialAndPrivate = 2,
                }

                /// <summary>
                /// PaymentDate = 0 is default(GrossReceiptsSortBy).
                /// </summary>
                public enum GrossReceiptsSortBy
                {
                    PaymentDate = 0,
                    ClientName = 1,
                    FirmName = 2,
                }
            }

            /// <summary>
            /// The same three district-filter keys as GrossReceipts, under the
            /// "Reports/CollectionsLedger/" prefix, so the two reports filter separately.
            /// </summary>
            public static class CollectionsLedger
            {
                public static readonly StoreEntry<bool> FilterSpecificFederalDutyDistrict = new StoreEntry<bool>("Reports/CollectionsLedger/FilterSpecificDutyDistrict");
                public static readonly StoreEntry<FederalDistrict> FederalDutyDistrictCode = new StoreEntry<FederalDistrict>("Reports/CollectionsLedger/FilterSpecificDutyDistrict/DutyDistrict");
                public static readonly StoreEntry<bool> IncludeUnsetDutyDistricts = new StoreEntry<bool>("Reports/CollectionsLedger/FilterSpecificDutyDistrict/IncludeUnsetDutyDistricts");
            }

            /// <summary>
            /// This report has only a source option and no district filter.
            /// </summary>
            public static class AccountsReceivable
            {
                public static readonly StoreEntry<AccountsReceivableIncludeInvoicesFrom> IncludeInvoicesFrom = new StoreEntry<AccountsReceivableIncludeInvoicesFrom>("Reports/AccountsReceivable/IncludeInvoicesFrom");

                /// <summary>
                /// Same members and numbers as GrossReceiptsIncludeInvoicesFrom, but a separate
                /// type. A value of one enum cannot be given to the other's entry without a cast.
                /// </summary>
                public enum AccountsReceivableIncludeInvoicesFrom
                {
                    Official = 0,
                    Private = 1,
                    OfficialAndPrivate = 2,
                }
            }

            /// <summary>
            /// Two enum options for the quarterly report. Each enum is declared next to the key
            /// that uses it.
            /// </summary>
            public static class QuarterlyReport
            {
                public static readonly StoreEntry<QuarterlyReportTimeRoundingMethod> TimeRoundingMethod = new StoreEntry<QuarterlyReportTimeRoundingMethod>("Reports/QuarterlyReport/TimeRoundingMethod");
                public static readonly StoreEntry<QuarterlyReportInvoiceDateSelection> InvoiceDateSelection = new StoreEntry<QuarterlyReportInvoiceDateSelection>("Reports/QuarterlyReport/InvoiceDateSelection");

                /// <summary>
                /// DeliveryDate = 0 is the default choice.
                /// </summary>
                public enum QuarterlyReportInvoiceDateSelection
                {
                    DeliveryDate = 0,
                    OrderDate = 1,
                }

                /// <summary>
                /// Ceiling = 0 is the default. This order differs from Invoice.TaxRoundingMethod,
                /// where Nearest is 0, so the two enums do not share numbers.
                /// </summary>
                public enum QuarterlyReportTimeRoundingMethod
                {
                    Ceiling = 0,
                    Floor = 1,
                    Nearest = 2,
                }
            }

            /// <summary>
            /// Sort and source options for the expense ledger.
            /// </summary>
            public static class ExpenseLedger
            {
                public static readonly StoreEntry<ExpenseLedgerSortBy> SortBy = new StoreEntry<ExpenseLedgerSortBy>("Reports/ExpenseLedger/SortBy");
                public static readonly StoreEntry<ExpenseLedgerOfficialOrPrivate> OfficialOrPrivate = new StoreEntry<ExpenseLedgerOfficialOrPrivate>("Reports/ExpenseLedger/OfficialOrPrivate");

                /// <summary>
                /// OfficialAndPrivate comes first here with 0, unlike the other include-invoices
                /// enums, so default(ExpenseLedgerOfficialOrPrivate) is the combined choice.
                /// </summary>
                public enum ExpenseLedgerOfficialOrPrivate
                {
                    OfficialAndPrivate = 0,
                    Official = 1,
                    Private = 2,
                }

                /// <summary>
                /// Date = 0 is default(ExpenseLedgerSortBy). PayeeName is 1.
                /// </summary>
                public enum ExpenseLedgerSortBy
                {
                    Date = 0,
                    PayeeName = 1,
                }
            }
        }

        #endregion
    }
}
