using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using ZALDERIX.Domain.Models;

namespace ZALDERIX.Data.Tables
{
    public sealed class Client : IDbEntity, ITimestamped
    {
        [Key]
        public int Id { get; set; }
        public DateTimeOffset CreationTimestamp { get; set; }
        public DateTimeOffset ModificationTimestamp { get; set; }
        [Required]
        public string FirstName { get; set; }
        public string MiddleInitial { get; set; }
        [Required]
        public string LastName { get; set; }
        public int? FirmId { get; set; }
        [ForeignKey("FirmId")]
        public Firm Firm { get; set; }
        public string PrivatePhone { get; set; }
        public string PrivateFax { get; set; }
        public string PrivateEmail { get; set; }
        public string AsstName { get; set; }
        public string AsstPhone { get; set; }
        public string AsstEmail { get; set; }

        public Name GetName()
        {
            var firstName = FirstName;
            // An empty string gives a null char rather than '\0', and null stays null. Otherwise
            // only the first character is kept, so "Jo" yields 'J'.
            var middleInitial = MiddleInitial?.FirstOrDefault() == default(char) ? new char?() : MiddleInitial?.FirstOrDefault();
            var lastName = LastName;

            return new Name(firstName, middleInitial, lastName);
        }

        /// <summary>
        /// The middle initial follows the same rule as GetName. Firm is converted only when the
        /// navigation is loaded or set; otherwise the domain client gets no firm, even when FirmId
        /// holds a value.
        /// </summary>
        public ZALDERIX.Domain.Models.Client ToDomainModel()
        {
            return new ZALDERIX.Domain.Models.Client(
                clientId: Id,
                name: new Name(FirstName, MiddleInitial?.FirstOrDefault() == default(char) ? new char?() : MiddleInitial?.FirstOrDefault(), LastName),
                firm: this.Firm?.ToDomainModel(),
                privateContactInformation: new ZALDERIX.Domain.Models.Client.ContactInformation((PhoneNumber)PrivatePhone, (PhoneNumber)PrivateFax, PrivateEmail),
                assistantContactInformation: new ZALDERIX.Domain.Models.Client.ContactInformation(new Name(AsstName), (PhoneNumber)AsstPhone, email: AsstEmail)
            );
        }

        /// <summary>
        /// Passing the tracked entity as existingEntity updates that entity in place, and the same
        /// object is returned.
        /// </summary>
        public static Client FromDomainModel(ZALDERIX.Domain.Models.Client model, Client existingEntity = null)
        {
            if (model == null)
            {
                throw new ArgumentNullException(nameof(model));
            }

            // Check if an existing entity was supplied to use or create a new one.
            if (existingEntity == null)
            {
                existingEntity = new Client();
            }

            // Update basic properties.
            existingEntity.Id = model.Id;
            existingEntity.FirstName = model.Name.First;
            // A null middle initial stays null; otherwise the char becomes a one-character string.
            existingEntity.MiddleInitial = model.Name.MiddleInitial?.ToString(System.Globalization.CultureInfo.InvariantCulture);
            existingEntity.LastName = model.Name.Last;
            // The row's current Firm is reused when one is present, so it is updated rather than
            // replaced. A model without a firm sets the navigation to null, and this method leaves
            // FirmId unchanged.
            existingEntity.Firm = model.Firm == null ? null : Firm.FromDomainModel(model.Firm, existingEntity.Firm);
            existingEntity.PrivatePhone = (string)model.PrivateContactInformation.Phone;
            existingEntity.PrivateFax = (string)model.PrivateContactInformation.Fax;
            existingEntity.PrivateEmail = model.PrivateContactInformation.Email;
            // Only the formatted assistant name is kept, in one column.
            existingEntity.AsstName = model.AssistantContactInformation.Name.FormattedName;
            existingEntity.AsstPhone = (string)model.AssistantContactInformation.Phone;
            existingEntity.AsstEmail = model.AssistantContactInformation.Email;

            return existingEntity;
        }
    }
}
