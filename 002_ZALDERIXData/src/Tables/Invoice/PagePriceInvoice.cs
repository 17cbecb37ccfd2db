using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ZALDERIX.Data.Tables.Invoice {
    public abstract class PagePriceInvoice : Invoice {
        public PagePriceGroup PagePriceGroup { get; set; }

        /// <summary>
        /// A number that is deducted from the page price invoice because the requester
        /// requested delayed transcript delivery.
        /// </summary>
        public decimal LateDiscount { get; set; }

        protected PagePriceInvoice () {
            PagePriceGroup = new PagePriceGroup ();
        }
    }
}
