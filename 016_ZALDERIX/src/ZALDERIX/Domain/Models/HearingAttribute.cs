/*
 * Lets a field, such as an enum member, carry a description string.
 */
using System;

namespace ZALDERIX.Domain.Models
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HearingAttribute : Attribute
    {
        public string Description { get; }

        public HearingAttribute(string description)
        {
            Description = description;
        }
    }
}
