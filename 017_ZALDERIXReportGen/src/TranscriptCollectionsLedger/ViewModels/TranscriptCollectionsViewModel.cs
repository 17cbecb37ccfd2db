/*
 * Binds one printed ledger page. It holds the shared header, the page's rows, the page total and
 * the running total. It also holds the ORDERS/DELIVERIES labels and form version strings, which
 * all come from the single collection type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZALDERIX.Documents.Core;
using ZALDERIX.Documents.Reports.TranscriptCollections.Revision202310.Domain;
using TemplateViewModels = ZALDERIX.ReportGen.Templates.ViewModels;

namespace ZALDERIX.ReportGen.TranscriptCollectionsLedger.ViewModels
{
    public sealed class TranscriptCollectionsViewModel : PrintViewModelBase
    {
        public IEnumerable<TranscriptCollectionViewItem> Transcripts { get; }
        public TemplateViewModels.LedgerHeaderViewModel Header { get; }
        /// <summary>
        /// This private value drives every label below, so the order/delivery choice is made only
        /// through the constructor.
        /// </summary>
        private OrdersOrDeliveries CollectionType { get; }
        public bool IsOrderLedger => CollectionType == OrdersOrDeliveries.Orders;
        /// <summary>
        /// Any value other than Orders counts as a delivery ledger.
        /// </summary>
        public bool IsDeliveryLedger => !IsOrderLedger;
        public string CollectionTypeString => IsOrderLedger ? "ORDERS" : "DELIVERIES";
        public string OrderVersionString => "ST39 Rev. 10/23";
        /// <summary>
        /// For example, Orders gives "ST39 Rev. 10/23", and any other type gives "ST39D Rev.
        /// 10/23".
        /// </summary>
        public string VersionString => IsOrderLedger ? OrderVersionString : "ST39D Rev. 10/23";
        public string DerivedVersionString => "AO39 Rev. 10/23";
        public int PageNumber { get; }
        public DateTime StartDate { get; }
        public DateTime EndDate { get; }
        public TranscriptCollectionsTotal TotalStatistics { get; }
        public TranscriptCollectionsTotal TotalRunningStatistics { get; }

        public TranscriptCollectionsViewModel(
            TemplateViewModels.LedgerHeaderViewModel header,
            OrdersOrDeliveries ordersOrDeliveries,
            ILedgerPage<Item, Accumulable> page)
        {
            Header = header ?? throw new ArgumentNullException(nameof(header));
            CollectionType = ordersOrDeliveries;
            // The Select is lazy, so every enumeration of Transcripts builds new row objects from
            // page.Items.
            Transcripts = page.Items.Select(i => new TranscriptCollectionViewItem(i));
            TotalStatistics = new TranscriptCollectionsTotal(page.PageTotal);
            TotalRunningStatistics = new TranscriptCollectionsTotal(page.RunningTotal);
        }
    }
}
