/*
 * Builds an AO44 invoice view model that needs no arguments. It passes fixed client and reporter
 * address boxes to the base constructor.
 */
using ZALDERIX.Domain.Models;
using ZALDERIX.Domain.Models.Invoice;
using ZALDERIX.Domain.Models.Settings;
using ZALDERIX.ReportGen.Templates.ViewModels;

namespace ZALDERIX.ReportGen.Templates.Invoice.AO44.ViewModels
{
    public class DesignTimeAO44InvoiceViewModel : AO44InvoiceViewModel
    {
        /// <summary>
        /// The client box uses the two-flag AddressBoxViewModel overload. The reporter box uses the
        /// overload that takes a tax id, and all of its omit flags are false.
        /// </summary>
        public DesignTimeAO44InvoiceViewModel()
            : base(
              new AddressBoxViewModel(new InvoiceClient(null, "Some Guy", "Some Firm", new Address("123 SomeStreet", "P.O. Box 345", "Atlanta", State.GA, "12345", "(123) 456-7890", "(789) 456-1230", "somebody@email.com")), false, false),
              new AddressBoxViewModel(new PersonalContact(new PersonalDisplay("First Middle Last", false, "Suffix", "Title"), new Address("999 Nowhere Circle", "P.O. Box 553", "Newnan", State.GA, "30265", "(552) 957-2035", "(995) 887-3025", "eee@mail.com")), "123456789", false, false, false)
            )
        {

        }
    }
}
