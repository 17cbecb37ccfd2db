/*
 * Assembles a CJA24 invoice from a header, voucher info and a pricing/payment pair, and exposes
 * them through the general invoice interfaces. CopyFrom copies selected data from any other
 * invoice. Option flags decide which groups are copied. Within a group, the source's runtime type
 * decides what is taken: another CJA24 voucher supplies more fields, while an AO44 invoice
 * supplies only its appeal case number.
 */
using System;
using System.Reactive;

namespace ZALDERIX.Domain.Models.Invoice
{
    public sealed class CJA24Voucher : ReactiveDomainModel, IInvoice, IHasCaseKind, IHasDutyDistrictCode
    {
        public IValueObservable<int> Id { get; }

        public Header Header { get; }

        public CJA24Info Info { get; }

        public PricingPayment<CJA24PricingScheme, CJA24PaymentScheme> PricingPayment { get; }

        private CJA24PlaintiffDefendantCaseHeader CaseHeader { get; }

        /// <summary>
        /// The interface sees only the current Id value, not the observable.
        /// </summary>
        int IInvoice.Id => Id.Value;

        Header IInvoice.Header => Header;

        /// <summary>
        /// The case header is private, so other code reaches it only through IInvoice.
        /// </summary>
        ICaseHeader IInvoice.CaseHeader => CaseHeader;

        InvoiceClient IInvoice.Client => Info.ClientInfo.Client;

        IPricingPayment IInvoice.PricingPayment => PricingPayment;

        IReadOnlyValueObservable<CaseKind> IHasCaseKind.CaseKind => Info.CaseKind;

        IReadOnlyValueObservable<string> IInvoice.Description => Info.TranscriptDescription;

        IAppealInfo IInvoice.AppealInfo => Info.AppealInfo;

        IReadOnlyValueObservable<string> IHasDutyDistrictCode.DutyDistrictCode => Info.DutyDistrictCode;

        public CJA24Voucher() : this(0, new HeaderBuilder(), new CJA24Info(),
            new PricingPayment<CJA24PricingScheme, CJA24PaymentScheme>())
        {
        }

        public CJA24Voucher(int id, HeaderBuilder headerBuilder, CJA24Info info,
            PricingPayment<CJA24PricingScheme, CJA24PaymentScheme> pricingPayment)
        {
            // A null builder falls through ?. to the ?? throw. Otherwise the header is built with
            // the CJA24 invoice kind.
            Header = headerBuilder?.Build(InvoiceKind.CJA24) ?? throw new ArgumentNullException(nameof(headerBuilder));
            Info = info ?? throw new ArgumentNullException(nameof(info));
            PricingPayment = pricingPayment ?? throw new ArgumentNullException(nameof(pricingPayment));

            Id = ObservableProperty(id);
            // Created last, from the Info that has already been null-checked.
            CaseHeader = new CJA24PlaintiffDefendantCaseHeader(Info);
        }

        public void CopyFrom(IInvoice other, CopyInvoiceOptions options)
        {
            if (other == null)
            {
                throw new ArgumentNullException(nameof(other));
            }

            if (options == null)
            {
                throw new ArgumentNullException(nameof(options));
            }

            // Each flag is read once and gates one group. With default options, only the case-info
            // group runs.
            if (options.OrderDate.Value)
            {
                Header.OrderDate.Value = other.Header.OrderDate.Value;
            }

            if (options.DeliveryDate.Value)
            {
                Header.DeliveryDate.Value = other.Header.DeliveryDate.Value;
            }

            if (options.CaseInfo.Value)
            {
                CaseHeader.CopyFrom(other.CaseHeader);

                if (other is IHasCaseKind otherCaseKind)
                {
                    Info.CaseKind.Value = otherCaseKind.CaseKind.Value;
                }

                Info.AppealInfo.CopyFrom(other.AppealInfo);

                // Another CJA24 voucher supplies docket references, representation details, the
                // person represented and the proceeding description. Of the representation's case
                // info, only PersonRepresented is copied.
                if (other is CJA24Voucher cja24)
                {
                    Info.DocketReference.Appeals.Value = cja24.Info.DocketReference.Appeals.Value;
                    Info.DocketReference.Magistrate.Value = cja24.Info.DocketReference.Magistrate.Value;
                    Info.DocketReference.Other.Value = cja24.Info.DocketReference.Other.Value;

                    Info.Representation.TypePersonRepresented.Value =
                        cja24.Info.Representation.TypePersonRepresented.Value;
                    Info.Representation.PaymentCategory.Value = cja24.Info.Representation.PaymentCategory.Value;
                    Info.Representation.OffensesCharged.Value = cja24.Info.Representation.OffensesCharged.Value;
                    Info.Representation.RepresentationType.Value = cja24.Info.Representation.RepresentationType.Value;

                    Info.Representation.CaseInfo.PersonRepresented.Value =
                        cja24.Info.Representation.CaseInfo.PersonRepresented.Value;

                    Info.ProceedingDescription.Value = cja24.Info.ProceedingDescription.Value;
                }
                else if (other is AO44Invoice ao44)
                {
                    // From an AO44 invoice, only the appeal case number is taken, and it goes into
                    // the appeals docket reference.
                    Info.DocketReference.Appeals.Value = ao44.Info.ProvidedUnderCondition.AppealInfo.CaseNumber.Value;
                }

                if (other is IHasDutyDistrictCode dutyDistrict)
                {
                    Info.DutyDistrictCode.Value = dutyDistrict.DutyDistrictCode.Value;
                }
            }

            if (options.TranscriptDescription.Value)
            {
                Info.TranscriptDescription.Value = other.Description.Value;
            }

            if (options.Client.Value)
            {
                // Client status is copied only from another CJA24 voucher. For other sources it
                // keeps its current value.
                Info.ClientInfo.Client.CopyFrom(other.Client);

                if (other is CJA24Voucher cja24)
                {
                    Info.ClientInfo.ClientStatus.Value = cja24.Info.ClientInfo.ClientStatus.Value;
                }
            }
        }
    }
}
