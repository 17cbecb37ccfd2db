using System;
using DynamicData.Kernel;
using ZALDERIX.Domain.Models.Invoice;
using ZALDERIX.Domain.Models.Settings.Invoices;

namespace ZALDERIX.Data.PersistenceStores.Roaming
{
    public sealed class SF1034VoucherOptionsPersistenceStore : IPersistenceStore<SF1034VoucherOptions>
    {
        RoamingStore Store { get; }

        SF1034VoucherOptions DefaultModel { get; }

        public SF1034VoucherOptionsPersistenceStore(RoamingStore store, SF1034VoucherOptions defaultModel = null)
        {
            Store = store ?? throw new ArgumentNullException(nameof(store));
            // Without a default model, a parameterless SF1034VoucherOptions supplies the fallback
            // for each missing key, including the keys inside both payee blocks.
            DefaultModel = defaultModel ?? new SF1034VoucherOptions();
        }

        /// <summary>
        /// Fields are filled by position, so the order of the Get calls inside each constructor
        /// call must match that constructor's parameter order. The attorney block takes six values
        /// and the defender block nine; the defender's last three have no attorney counterpart.
        /// Each fallback lambda runs only when its key is absent, so the default model is consulted
        /// field by field.
        /// </summary>
        public SF1034VoucherOptions Read() =>
            new SF1034VoucherOptions(
                Store.Get<RoamingOptions.Invoice.AddressKind>(RoamingOptions.Invoice.SF1034.AddressKind).ConvertOr(x => x.ToDomain(), () => DefaultModel.AddressKind.Value),
                Store.Get<RoamingOptions.Invoice.CaseKind>(RoamingOptions.Invoice.SF1034.CaseKind).ConvertOr(x => x.ToDomain(), () => DefaultModel.CaseKind.Value),
                Store.Get<string>(RoamingOptions.Invoice.SF1034.Description).ValueOr(() => DefaultModel.Description.Value),
                new SF1034AttorneyPayeeInfo(
                    Store.Get<string>(RoamingOptions.Invoice.SF1034.AttorneyPayee.Approver).ValueOr(() => DefaultModel.AttorneyPayeeInfo.Approver.Value),
                    Store.Get<string>(RoamingOptions.Invoice.SF1034.AttorneyPayee.ApproverTitle).ValueOr(() => DefaultModel.AttorneyPayeeInfo.ApproverTitle.Value),
                    Store.Get<string>(RoamingOptions.Invoice.SF1034.AttorneyPayee.CertifyingOfficer).ValueOr(() => DefaultModel.AttorneyPayeeInfo.CertifyingOfficer.Value),
                    Store.Get<string>(RoamingOptions.Invoice.SF1034.AttorneyPayee.CertifyingOfficerTitle).ValueOr(() => DefaultModel.AttorneyPayeeInfo.CertifyingOfficerTitle.Value),
                    Store.Get<string>(RoamingOptions.Invoice.SF1034.AttorneyPayee.PerName).ValueOr(() => DefaultModel.AttorneyPayeeInfo.PerName.Value),
                    Store.Get<string>(RoamingOptions.Invoice.SF1034.AttorneyPayee.PerTitle).ValueOr(() => DefaultModel.AttorneyPayeeInfo.PerTitle.Value)
                ),
                new SF1034DefenderPayeeInfo(
                    Store.Get<string>(RoamingOptions.Invoice.SF1034.DefenderPayee.Approver).ValueOr(() => DefaultModel.DefenderPayeeInfo.Approver.Value),
                    Store.Get<string>(RoamingOptions.Invoice.SF1034.DefenderPayee.ApproverTitle).ValueOr(() => DefaultModel.DefenderPayeeInfo.ApproverTitle.Value),
                    Store.Get<string>(RoamingOptions.Invoice.SF1034.DefenderPayee.CertifyingOfficer).ValueOr(() => DefaultModel.DefenderPayeeInfo.CertifyingOfficer.Value),
                    Store.Get<string>(RoamingOptions.Invoice.SF1034.DefenderPayee.CertifyingOfficerTitle).ValueOr(() => DefaultModel.DefenderPayeeInfo.CertifyingOfficerTitle.Value),
                    Store.Get<string>(RoamingOptions.Invoice.SF1034.DefenderPayee.PerName).ValueOr(() => DefaultModel.DefenderPayeeInfo.PerName.Value),
                    Store.Get<string>(RoamingOptions.Invoice.SF1034.DefenderPayee.PerTitle).ValueOr(() => DefaultModel.DefenderPayeeInfo.PerTitle.Value),
                    Store.Get<string>(RoamingOptions.Invoice.SF1034.DefenderPayee.AccountingClassificationCode).ValueOr(() => DefaultModel.DefenderPayeeInfo.AccountingClassificationCode.Value),
                    Store.Get<string>(RoamingOptions.Invoice.SF1034.DefenderPayee.PsName).ValueOr(() => DefaultModel.DefenderPayeeInfo.PsName.Value),
                    Store.Get<string>(RoamingOptions.Invoice.SF1034.DefenderPayee.PsTitle).ValueOr(() => DefaultModel.DefenderPayeeInfo.PsTitle.Value)
                )
            );

        /// <summary>
        /// The argument is checked before any Set, so a null model leaves every key as it was.
        /// Fields are then written in three groups: the shared header fields, the attorney payee
        /// block and the defender payee block.
        /// </summary>
        public void Write(SF1034VoucherOptions domain)
        {
            if (domain is null)
            {
                throw new ArgumentNullException(nameof(domain));
            }

            Store.Set<RoamingOptions.Invoice.AddressKind>(RoamingOptions.Invoice.SF1034.AddressKind, domain.AddressKind.Value.FromDomain());
            Store.Set<RoamingOptions.Invoice.CaseKind>(RoamingOptions.Invoice.SF1034.CaseKind, domain.CaseKind.Value.FromDomain());
            Store.Set<string>(RoamingOptions.Invoice.SF1034.Description, domain.Description.Value);

            // Attorney keys and defender keys are separate, so a field name such as Approver can
            // hold a different value for each payee kind.
            Store.Set<string>(RoamingOptions.Invoice.SF1034.AttorneyPayee.Approver, domain.AttorneyPayeeInfo.Approver.Value);
            Store.Set<string>(RoamingOptions.Invoice.SF1034.AttorneyPayee.ApproverTitle, domain.AttorneyPayeeInfo.ApproverTitle.Value);
            Store.Set<string>(RoamingOptions.Invoice.SF1034.AttorneyPayee.CertifyingOfficer, domain.AttorneyPayeeInfo.CertifyingOfficer.Value);
            Store.Set<string>(RoamingOptions.Invoice.SF1034.AttorneyPayee.CertifyingOfficerTitle, domain.AttorneyPayeeInfo.CertifyingOfficerTitle.Value);
            Store.Set<string>(RoamingOptions.Invoice.SF1034.AttorneyPayee.PerName, domain.AttorneyPayeeInfo.PerName.Value);
            Store.Set<string>(RoamingOptions.Invoice.SF1034.AttorneyPayee.PerTitle, domain.AttorneyPayeeInfo.PerTitle.Value);

            Store.Set<string>(RoamingOptions.Invoice.SF1034.DefenderPayee.Approver, domain.DefenderPayeeInfo.Approver.Value);
            Store.Set<string>(RoamingOptions.Invoice.SF1034.DefenderPayee.ApproverTitle, domain.DefenderPayeeInfo.ApproverTitle.Value);
            Store.Set<string>(RoamingOptions.Invoice.SF1034.DefenderPayee.CertifyingOfficer, domain.DefenderPayeeInfo.CertifyingOfficer.Value);
            Store.Set<string>(RoamingOptions.Invoice.SF1034.DefenderPayee.CertifyingOfficerTitle, domain.DefenderPayeeInfo.CertifyingOfficerTitle.Value);
            Store.Set<string>(RoamingOptions.Invoice.SF1034.DefenderPayee.PerName, domain.DefenderPayeeInfo.PerName.Value);
            Store.Set<string>(RoamingOptions.Invoice.SF1034.DefenderPayee.PerTitle, domain.DefenderPayeeInfo.PerTitle.Value);

            // These three defender-only fields are the last three arguments of the
            // SF1034DefenderPayeeInfo constructor in Read.
            Store.Set<string>(RoamingOptions.Invoice.SF1034.DefenderPayee.AccountingClassificationCode, domain.DefenderPayeeInfo.AccountingClassificationCode.Value);
            Store.Set<string>(RoamingOptions.Invoice.SF1034.DefenderPayee.PsName, domain.DefenderPayeeInfo.PsName.Value);
            Store.Set<string>(RoamingOptions.Invoice.SF1034.DefenderPayee.PsTitle, domain.DefenderPayeeInfo.PsTitle.Value);
        }
    }
}
