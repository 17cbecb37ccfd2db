/*
 * Marker attribute for properties only; it holds no data or behavior.
 */
using System;

namespace ZALDERIX.Domain.Models
{
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class CalculatedAttribute : Attribute
    {
        public CalculatedAttribute()
        {
        }
    }
}
