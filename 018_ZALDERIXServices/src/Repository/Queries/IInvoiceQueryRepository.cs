using System.Threading.Tasks;

using DynamicData.Kernel;

using ZALDERIX.Domain.Models.Invoice;
using ZALDERIX.Domain.Models.Invoice.Private;

namespace ZALDERIX.Services.Repository.Queries
{
    /// <summary>
    /// Abstracts an interface in front of a commandable persistence layer
    /// for invoice types.
    /// </summary>
    public interface IInvoiceQueryRepository
    {
        /// <summary>
        /// Creates a new <see cref="AO44Invoice"/>.
        /// </summary>
        /// <param name="numberOptions">Options for invoice number creation.</param>
        /// <returns>
        /// The inserted invoice; or <c>null</c> if unavailable.
        /// </returns>
        Task<Optional<AO44Invoice>> CreateNewAO44(InvoiceNumberProviderOptions numberOptions);

        /// <summary>
        /// Creates a new <see cref="AO44Invoice"/> as a duplicate of an existing
        /// database row.
        /// </summary>
        /// <param name="fromId">The source row identifier.</param>
        /// <param name="numberOptions">Options for invoice number creation.</param>
        /// <param name="copyOptions">Options for what is copied from the source row.</param>
        /// <returns>
        /// The inserted invoice; or <c>null</c> if duplicate creation failed.
        /// </returns>
        Task<Optional<AO44Invoice>> DuplicateNewAO44(
            int fromId,
            InvoiceNumberProviderOptions numberOptions,
            CopyInvoiceOptions copyOptions);

        /// <summary>
        /// Creates a new <see cref="CJA24Voucher"/>.
        /// </summary>
        /// <param name="numberOptions">Options for invoice number creation.</param>
        /// <returns>
        /// The inserted instance; or <c>null</c> if unavailable.
        /// </returns>
        Task<Optional<CJA24Voucher>> CreateNewCJA24(InvoiceNumberProviderOptions numberOptions);

        /// <summary>
        /// Creates a new <see cref="CJA24Voucher"/> as a duplicate of an existing
        /// database row.
        /// </summary>
        /// <param name="fromId">The source row identifier.</param>
        /// <param name="numberOptions">Options for invoice number creation.</param>
        /// <param name="copyOptions">Options for what is copied from the source row.</param>
        /// <returns>
        /// The inserted instance; or <c>null</c> if duplicate creation failed.
        /// </returns>
        Task<Optional<CJA24Voucher>> DuplicateNewCJA24(
            int fromId,
            InvoiceNumberProviderOptions numberOptions,
            CopyInvoiceOptions copyOptions);

        /// <summary>
        /// Creates a new <see cref="SF1034Voucher"/>.
        /// </summary>
        /// <param name="numberOptions">Options for invoice number creation.</param>
        /// <returns>
        /// The inserted instance; or <c>null</c> if unavailable.
        /// </returns>
        Task<Optional<SF1034Voucher>> CreateNewSF1034(InvoiceNumberProviderOptions numberOptions);

        /// <summary>
        /// Creates a new <see cref="SF1034Voucher"/> as a duplicate of an existing
        /// database row.
        /// </summary>
        /// <param name="fromId">The source row identifier.</param>
        /// <param name="numberOptions">Options for invoice number creation.</param>
        /// <param name="copyOptions">Options for what is copied from the source row.</param>
        /// <returns>
        /// The inserted instance; or <c>null</c> if duplicate creation failed.
        /// </returns>
        Task<Optional<SF1034Voucher>> DuplicateNewSF1034(
            int fromId,
            InvoiceNumberProviderOptions numberOptions,
            CopyInvoiceOptions copyOptions);

        /// <summary>
        /// Creates a new <see cref="PrivateInvoice"/>.
        /// </summary>
        /// <param name="numberOptions">Options for invoice number creation.</param>
        /// <returns>
        /// The inserted instance; or <c>null</c> if unavailable.
        /// </returns>
        Task<Optional<PrivateInvoice>> CreateNewPrivate(InvoiceNumberProviderOptions numberOptions);

        /// <summary>
        /// Creates a new <see cref="PrivateInvoice"/> as a duplicate of an existing
        /// database row.
        /// </summary>
        /// <param name="fromId">The source row identifier.</param>
        /// <param name="numberOptions">Options for invoice number creation.</param>
        /// <param name="copyOptions">Options for what is copied from the source row.</param>
        /// <returns>
        /// The inserted instance; or <c>null</c> if duplicate creation failed.
        /// </returns>
        Task<Optional<PrivateInvoice>> DuplicateNewPrivate(
            int fromId,
            InvoiceNumberProviderOptions numberOptions,
            CopyInvoiceOptions copyOptions);

        /// <summary>
        /// Retrieves the matching instance from the repository.
        /// </summary>
        /// <param name="id">The identifier to retrieve.</param>
        /// <returns>
        /// The new instance that includes the matching identifier; or <c>null</c>
        /// if the identifier does not match any row.
        /// </returns>
        Task<AO44Invoice> GetAO44(int id);

        /// <summary>
        /// Retrieves the matching instance from the repository.
        /// </summary>
        /// <param name="id">The identifier to retrieve.</param>
        /// <returns>
        /// The new instance that includes the matching identifier; or <c>null</c>
        /// if the identifier does not match any row.
        /// </returns>
        Task<CJA24Voucher> GetCJA24(int id);

        /// <summary>
        /// Retrieves the matching instance from the repository.
        /// </summary>
        /// <param name="id">The identifier to retrieve.</param>
        /// <returns>
        /// The new instance that includes the matching identifier; or <c>null</c>
        /// if the identifier does not match any row.
        /// </returns>
        Task<SF1034Voucher> GetSF1034(int id);

        /// <summary>
        /// Retrieves the matching instance from the repository.
        /// </summary>
        /// <param name="id">The identifier to retrieve.</param>
        /// <returns>
        /// The new instance that includes the matching identifier; or <c>null</c>
        /// if the identifier does not match any row.
        /// </returns>
        Task<PrivateInvoice> GetPrivate(int id);
    }
}
