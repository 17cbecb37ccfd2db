using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using ZALDERIX.Domain.Models;
using ZALDERIX.Domain.Models.Invoice;
using DomainModel = ZALDERIX.Domain.Models.Invoice;

namespace ZALDERIX.Data.Tables.Invoice {
    public abstract class Invoice : IDbEntity, ITimestamped {
        // Database-related.
        [Key]
        public int Id { get; set; }

        public DateTimeOffset CreationTimestamp { get; set; }
        public DateTimeOffset ModificationTimestamp { get; set; }

        // Vouchers.
        private int _invoiceNo;

        /// <summary>The invoice number is a multipurpose unique number used first and foremost
        /// to identify invoices within ActionSpace. It is set by the ActionSpace code, increments
        /// for each invoice and carries the 4-digit entry year as its prefix. Negative values
        /// are stored as zero.</summary>
        public int InvoiceNo {
            get { return _invoiceNo; }
            set { _invoiceNo = value < 0 ? 0 : value; }
        }

        /// <summary>The entry date is the date the invoice was entered into ActionSpace or
        /// the date it is finalized.  This date cannot be blank and defaults to the invoice
        /// creation date.</summary>
        public DateTime EntryDate { get; set; }

        /// <summary>The order date is the date the services were ordered or performed.
        /// This date cannot be blank and defaults to the invoice creation date.</summary>
        public DateTime OrderDate { get; set; }

        /// <summary>The date that the invoice was delivered.  This is not a default
        /// date and can be entered by the user in ActionSpace.</summary>
        public DateTime? DeliveryDate { get; set; }

        /// <summary>The type of case (civil or criminal).</summary>
        public CriminalCivilEnum CriminalCivil { get; set; }

        /// <summary>The applicable type (appeal or cja).</summary>
        public ApplicableTypeEnum ApplicableType { get; set; }

        /// <summary>Returns or sets whether or not the case is an appeal.  Included for
        /// backwards compatability for data that was migrated.</summary>
        [NotMapped]
        public bool IsAnAppeal {
            get { return ApplicableType == ApplicableTypeEnum.Appeal; }
            set { ApplicableType = value ? ApplicableTypeEnum.Appeal : ApplicableTypeEnum.CJA; }
        }

        /// <summary>The appeal case number.  This text is CopiedTo the Appeal Case No.</summary>
        public string AppealCaseNo { get; set; }

        /// <summary>The appeal case due date.</summary>
        public DateTime? AppealDueDate { get; set; }

        /// <summary>The DCN acounting classification string.</summary>
        public string DCNClassification { get; set; }

        /// <summary>Whether or not the attorneys are working as an attorney or a defender.</summary>
        public AttorneyDefenderEnum AttorneyDefender { get; set; }

        /// <summary>The case number string.</summary>
        public string CaseNo { get; set; }

        /// <summary>The plaintiff's name (e.g.  United States of America).</summary>
        public string Plaintiff { get; set; }

        /// <summary>The defendant's name (e.g.  Joe Schmo).</summary>
        public string Defendant { get; set; }

        public int? ClientId { get; set; }

        [ForeignKey ("ClientId")]
        public Client Client { get; set; }

        /// <summary>The linked client information</summary>
        public InvoiceClient InvoiceClient { get; set; }

        /// <summary>The transcript description.</summary>
        public string TranscriptDescription { get; set; }

        /// <summary>The date the invoice was paid.</summary>
        public DateTime? PaidDate { get; set; }

        /// <summary>The amount that was paid for the invoice.</summary>
        public decimal TotalPaid { get; set; }

        /// <summary>Whether or not the invoice was forgiven.</summary>
        public bool Forgiven { get; set; }
        
        public Invoice () {
            EntryDate = DateTime.Today;
            OrderDate = DateTime.Today;
            InvoiceClient = new InvoiceClient ();
        }

        public void SetInvoiceNo (Context context) {
            if (context == null)
                throw new ArgumentNullException (nameof (context));

            // The initial suggestion for the InvoiceNumber should be the last invoice’s number plus 1.
            var lastInvoice = context.Invoices.OrderByDescending (i => i.InvoiceNo).FirstOrDefault ();
            var nextInvoiceNo = lastInvoice == null ? 0 : lastInvoice.InvoiceNo + 1;

            // Keep track of the current year using EntryDate.  If the user selects a new year,
            // change the invoice number prefix.
            if ((Math.Floor (nextInvoiceNo / 10000.0)) != EntryDate.Year)
                InvoiceNo = (EntryDate.Year * 10000) + (nextInvoiceNo % 10000);
            else
                InvoiceNo = nextInvoiceNo;
        }

        public HeaderBuilder GetHeader () =>
            new HeaderBuilder (EntryDate, InvoiceNo, OrderDate, DeliveryDate);

        public void SetHeader (Header header) {
            if (header == null)
                throw new ArgumentNullException (nameof (header));

            EntryDate = header.EntryDate.Value;
            InvoiceNo = header.InvoiceNumber.Value;
            OrderDate = header.OrderDate.Value;
            DeliveryDate = header.DeliveryDate.Value;
        }

        protected PlaintiffDefendantCaseTitle GetPlaintiffDefendantCaseTitle () =>
            new PlaintiffDefendantCaseTitle (Plaintiff, Defendant);

        public virtual CaseTitle GetCaseTitle () =>
            GetPlaintiffDefendantCaseTitle ();

        public virtual ICaseHeader GetCaseHeader () =>
            GetPlaintiffDefendantCaseHeader ();

        protected PlaintiffDefendantCaseHeader GetPlaintiffDefendantCaseHeader () =>
            new PlaintiffDefendantCaseHeader (CaseNo, GetPlaintiffDefendantCaseTitle ());

        protected void SetPlaintiffDefendantCaseTitle (PlaintiffDefendantCaseTitle caseTitle) {
            if (caseTitle == null)
                throw new ArgumentNullException (nameof (caseTitle));

            Plaintiff = caseTitle.Plaintiff.Value;
            Defendant = caseTitle.Defendant.Value;
        }

        protected void SetPlaintiffDefendantCaseHeader (PlaintiffDefendantCaseHeader caseHeader) {
            if (caseHeader == null)
                throw new ArgumentNullException (nameof (caseHeader));

            CaseNo = caseHeader.CaseNumber.Value;
            SetPlaintiffDefendantCaseTitle (caseHeader.Title);
        }

        protected CaseKind GetCaseKind () {
            switch (CriminalCivil) {
            case CriminalCivilEnum.Criminal:
                return CaseKind.Criminal;
            case CriminalCivilEnum.Civil:
                return CaseKind.Civil;
            default:
                throw new InvalidOperationException ();
            }
        }

        protected void SetCaseKind (CaseKind caseKind) {
            switch (caseKind) {
            case CaseKind.Criminal:
                CriminalCivil = CriminalCivilEnum.Criminal;
                break;
            case CaseKind.Civil:
                CriminalCivil = CriminalCivilEnum.Civil;
                break;
            default:
                throw new ArgumentOutOfRangeException (nameof (caseKind));
            }
        }

        protected AppealInfo GetAppealInfo () =>
            new AppealInfo (IsAnAppeal, AppealDueDate);

        protected void SetAppealInfo (AppealInfo appealInfo) {
            if (appealInfo == null)
                throw new ArgumentNullException (nameof (appealInfo));

            IsAnAppeal = appealInfo.IsAnAppeal.Value;
            AppealDueDate = appealInfo.DueDate.Value;
        }

        public DomainModel.InvoiceClient GetDomainInvoiceClient () =>
            InvoiceClient.GetInvoiceClient (ClientId);

        public void SetInvoiceClient (DomainModel.InvoiceClient invoiceClient) {
            if (invoiceClient == null)
                throw new ArgumentNullException (nameof (invoiceClient));

            ClientId = invoiceClient.LinkedClientId.Value;
            InvoiceClient.SetInvoiceClient (invoiceClient);
        }

        public abstract PricingScheme GetPricingScheme ();
        public abstract IPaymentScheme GetPaymentScheme ();
        public abstract IPricingPayment GetIPricingPayment ();
        public abstract IInvoice AsDomainInvoice ();
    }
}
