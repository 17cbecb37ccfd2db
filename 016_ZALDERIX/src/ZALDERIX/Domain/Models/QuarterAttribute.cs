/*
 * Attaches a short name and a full name to a field; both are stored exactly as given.
 */
using System;

namespace ZALDERIX.Domain.Models
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class QuarterAttribute : Attribute
    {
        public string ShortName { get; }

        public string Name { get; }

        public QuarterAttribute(string shortName, string name)
        {
            ShortName = shortName;
            Name = name;
        }
    }
}
