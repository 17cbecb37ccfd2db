/*
 * Provides the shared client-linking step that the invoice and voucher add handlers run after
 * adding their entity.
 */
using System;
using ZALDERIX.Data;
using ZALDERIX.Data.Tables;
using ZALDERIX.Data.Tables.Invoice;
using ZALDERIX.Domain.Models.Invoice;

namespace ZALDERIX.Services.Repository.Handlers
{
    /// <summary>
    /// Extensions for the  classes used by Handlers using DbContext
    /// </summary>
    public static class DbContextHandlerExtensions
    {
        /// <summary>
        /// Links a client to invoice, if the invoice specifies one
        /// </summary>
        public static void LinkClientToInvoice(
            this Context context,
            IInvoice invoice,
            Invoice dbInvoice)
        {
            if (context is null)
                throw new ArgumentNullException(nameof(context));
            if (invoice is null)
                throw new ArgumentNullException(nameof(invoice));
            if (dbInvoice is null)
                throw new ArgumentNullException(nameof(dbInvoice));

            // Example: LinkedClientId 7 gives a stub Client with Id 7, attached as Unchanged so
            // saving sets the invoice's client reference without inserting or updating a client
            // row; null clears the client instead.
            int? id = invoice.Client.LinkedClientId.Value;

            if (id is int actualId)
            {
                dbInvoice.Client = new Client
                {
                    Id = actualId
                };

                // If a client with the same key is already tracked by this context, setting the
                // state throws InvalidOperationException.
                context.Entry(dbInvoice.Client)
                    .State = Microsoft.EntityFrameworkCore.EntityState.Unchanged;
            }
            else
            {
                dbInvoice.Client = null;
            }
        }
    }
}
