using System;
using System.ComponentModel.DataAnnotations;
using ZALDERIX.Domain;
using ZALDERIX.Domain.Models;

namespace ZALDERIX.Data.Tables
{
    public sealed class Firm
        : IDbEntity
        , ITimestamped
    {
        [Key]
        public int Id { get; set; }
        public DateTimeOffset CreationTimestamp { get; set; }
        public DateTimeOffset ModificationTimestamp { get; set; }
        public string Name { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
        public string Phone { get; set; }
        public string Fax { get; set; }
        public string Email { get; set; }

        public Domain.Models.Firm ToDomainModel()
        {
            // Only State is converted on the way in, via SafeParse. The other columns pass
            // straight to the Address constructor.
            return new Domain.Models.Firm(Id, Name, new Address(Address1, Address2, City, State.SafeParse(), Zip, Phone, Fax, Email));
        }

        /// <summary>
        /// When existingEntity is given, its fields are overwritten in place and that same instance
        /// is returned, so an already loaded row can be updated. Otherwise a fresh row is created,
        /// with default timestamps.
        /// </summary>
        public static Firm FromDomainModel(Domain.Models.Firm model, Firm existingEntity = null)
        {
            if (model == null)
                throw new ArgumentNullException(nameof(model));

            if (existingEntity == null)
                existingEntity = new Firm();

            existingEntity.Id = model.Id;
            existingEntity.Name = model.Name;
            existingEntity.Address1 = model.Address.Address1.Value;
            existingEntity.Address2 = model.Address.Address2.Value;
            existingEntity.City = model.Address.City.Value;
            // State is stored as the abbreviation from the state's attribute, not as the enum
            // name.
            existingEntity.State = model.Address.State.Value.GetStateAttribute().Abbreviation;
            existingEntity.Zip = model.Address.Zip.Value;
            existingEntity.Phone = model.Address.Phone.Value;
            existingEntity.Fax = model.Address.Fax.Value;
            existingEntity.Email = model.Address.Email.Value;
            return existingEntity;
        }
    }
}
