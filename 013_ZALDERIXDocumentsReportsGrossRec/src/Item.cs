/*
 * Holds one report line, normalising its inputs at construction so later code can rely on them.
 * Text fields are trimmed and never null, and the four decimal amounts are converted once into
 * Money values. GetAccumulable passes those amounts on for summing, and ToString renders every
 * field on its own line.
 */
using System;

using ZALDERIX.Domain.Models;
using ZALDERIX.Documents.Core;

namespace ZALDERIX.Documents.Reports.GrossReceipts.Revision201804.Domain
{
	/// <summary>
	/// One line of the gross receipts ledger.
	/// </summary>
	public sealed record Item : ILedgerItem<Accumulable>
	{
		public Item(
			DateTime entryDate, DateTime? paymentDate, DateTime? depositDate,
			string billedTo, int invoiceNumber, string caseNumber, string caseCaption,
			decimal beforeTax, decimal tax, decimal total, decimal received)
		{
			EntryDate = entryDate;
			PaymentDate = paymentDate;
			DepositDate = depositDate;
			// Null becomes an empty string, so BilledTo, CaseNumber and CaseCaption are never null
			// after construction.
			BilledTo = billedTo?.Trim() ?? string.Empty;
			InvoiceNumber = invoiceNumber;
			CaseNumber = caseNumber?.Trim() ?? string.Empty;
			CaseCaption = caseCaption?.Trim() ?? string.Empty;
			BeforeTax = Money.FromDecimal(beforeTax);
			Tax = Money.FromDecimal(tax);
			Total = Money.FromDecimal(total);
			Received = Money.FromDecimal(received);
		}

        public DateTime EntryDate {get;}
		
		public DateTime? PaymentDate {get;}
		
		public DateTime? DepositDate {get;}
		
		public string BilledTo {get;}

		public int InvoiceNumber {get;}

        /// <summary>
        /// The questionnaire does not really require the value of the case number but does
        /// ask to collect it.
        /// </summary>
        public string CaseNumber {get;}
		public string CaseCaption {get;}

		public Money BeforeTax {get;}
		public Money Tax {get;}
		public Money Total {get;}
		public Money Received {get;}

		/// <summary>
		/// Hands the four amounts to the ledger as one value to be summed; the dates and text
		/// fields take no part in totals.
		/// </summary>
		public Accumulable GetAccumulable()
		=> new(this.BeforeTax, this.Tax, this.Total, this.Received);

		/// <summary>
		/// A null payment or deposit date prints as nothing after its label. The invoice number is
		/// zero-padded to nine digits, so 42 prints as 000000042.
		/// </summary>
		override public string ToString() =>
			$"{EntryDate:yyyy-MM-dd}\n" +
			$"Payment {PaymentDate:yyyy-MM-dd}\n" + 
			$"Deposit {DepositDate:yyyy-MM-dd}\n" +
			$"Billed to '{BilledTo}'\n" +
			$"Invoice Number {InvoiceNumber:000000000}\n" +
			$"'{CaseNumber}'; '{CaseCaption}'\n" +
			$"{BeforeTax:0.00} {Tax:0.00} {Total:0.00} {Received:0.00}";
	}
}
