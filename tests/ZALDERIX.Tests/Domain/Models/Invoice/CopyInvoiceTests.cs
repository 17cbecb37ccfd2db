/*
 * Copies one private invoice, with the default copy options, into an AO44 invoice, a CJA24 voucher
 * and an SF1034 voucher. Each copy should take the case number, and none should be marked as an
 * appeal.
 */
using ZALDERIX.Domain.Models.Invoice;
using ZALDERIX.Domain.Models.Invoice.Private;

namespace ZALDERIX.Tests.Domain.Models.Invoice
{
    public class CopyInvoiceTests
    {
        [Fact]
        public void PrivateInvoiceDuplicatesAsEachOtherKindWithTheDialogDefaults()
        {
            var source = new PrivateInvoice();
            source.Info.CaseHeader.CaseNumber.Value = "1:25-cv-9";
            var options = new CopyInvoiceOptions();
            var ao44 = new AO44Invoice();
            var cja24 = new CJA24Voucher();
            var sf1034 = new SF1034Voucher();

            ao44.CopyFrom(source, options);
            cja24.CopyFrom(source, options);
            sf1034.CopyFrom(source, options);

            // The source has no appeal set, so the AO44 condition stays None and neither voucher
            // is marked as an appeal.
            Assert.Equal(AO44ProvidedUnderConditionKind.None, ao44.Info.ProvidedUnderCondition.Condition.Value);
            Assert.False(cja24.Info.AppealInfo.IsAnAppeal.Value);
            Assert.False(sf1034.Info.AppealInfo.IsAnAppeal.Value);
            foreach (IInvoice copy in new IInvoice[] { ao44, cja24, sf1034 })
                Assert.Equal("1:25-cv-9", copy.CaseHeader.CaseNumber.Value);
        }
    }
}
