/*
 * Attaches a two-letter abbreviation and a full name to a field; the State enum members carry it
 * this way.
 */
using System;

namespace ZALDERIX.Domain.Models
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class StateAttribute : Attribute
    {
        public string Abbreviation { get; }

        public string Name { get; }

        public StateAttribute(string abbreviation, string name)
        {
            Abbreviation = abbreviation;
            Name = name;
        }
    }
}
