/*
 * Holds the client name and address copied onto an invoice as flat string columns, and converts
 * them to and from the domain InvoiceClient. The linked client id is not stored here: the owning
 * invoice passes its ClientId into GetInvoiceClient, and it sets ClientId itself before calling
 * SetInvoiceClient.
 */
using System;
using ZALDERIX.Domain.Models;
using DomainModel = ZALDERIX.Domain.Models.Invoice;

namespace ZALDERIX.Data.Tables.Invoice {
    public class InvoiceClient {
        public string Name { get; set; }
        public string FirmName { get; set; }

        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
        public string Phone { get; set; }
        public string Fax { get; set; }
        public string Email { get; set; }

        /// <summary>
        /// State is kept as a text abbreviation and is turned back into a state value with
        /// StateExtensions.SafeParse when the domain Address is built.
        /// </summary>
        public DomainModel.InvoiceClient GetInvoiceClient (int? linkedClientId) =>
            new DomainModel.InvoiceClient (
                linkedClientId,
                Name,
                FirmName,
                new Address (
                    Address1,
                    Address2,
                    City,
                    StateExtensions.SafeParse (State),
                    Zip,
                    Phone,
                    Fax,
                    Email)
            );

        public void SetInvoiceClient (DomainModel.InvoiceClient model) {
            if (model == null)
                throw new ArgumentNullException (nameof (model));

            Name = model.Name.Value;
            FirmName = model.FirmName.Value;
            Address1 = model.Address.Address1.Value;
            Address2 = model.Address.Address2.Value;
            City = model.Address.City.Value;
            // Writes back the state's attribute abbreviation, the same text form that
            // GetInvoiceClient parses on read.
            State = model.Address.State.Value.GetStateAttribute().Abbreviation;
            Zip = model.Address.Zip.Value;
            Phone = model.Address.Phone.Value;
            Fax = model.Address.Fax.Value;
            Email = model.Address.Email.Value;
        }
    }
}
