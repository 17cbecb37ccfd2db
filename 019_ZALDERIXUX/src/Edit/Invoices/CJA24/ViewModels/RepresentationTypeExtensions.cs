/*
 * On first use, builds a map from each RepresentationType member to the Description of its
 * RepresentationTypeAttribute, found by reflection. Every later read returns the same cached
 * dictionary.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace ZALDERIX.UX.Edit.Invoices.CJA24.ViewModels
{
    public static class RepresentationTypeExtensions
    {
        private static Dictionary<RepresentationType, string> _representationTypeDescriptions;
        public static Dictionary<RepresentationType, string> RepresentationTypeDescriptions
        {
            get
            {
                if (_representationTypeDescriptions == null)
                {
                    _representationTypeDescriptions = GetDescriptions()
                        .ToDictionary(kv => kv.Key, kv => kv.Value);
                }
                return _representationTypeDescriptions;
            }
        }

        private static IEnumerable<KeyValuePair<RepresentationType, string>> GetDescriptions()
        {
            // The public static fields of an enum are exactly its members. Each member must carry
            // RepresentationTypeAttribute, because reading .Description on a missing attribute
            // throws. Two members sharing one value would make ToDictionary throw.
            var fields = typeof(RepresentationType).GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);

            foreach (var field in fields)
            {
                var enumValue = (RepresentationType)field.GetValue(null);
                var description = field.GetCustomAttribute<RepresentationTypeAttribute>().Description;

                yield return new KeyValuePair<RepresentationType, string>(enumValue, description);
            }
        }
    }
}
