/*
 * Attribute for fields that describes a federal category code. The code string, group and
 * description are required constructor arguments. Official and private use default to allowed and
 * RequiresDescription defaults to false, and any of the three can be changed with named arguments.
 */
using System;

namespace ZALDERIX.Domain.Models.Expenses {
    
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public sealed class FederalCategoryCodeAttribute : Attribute {

        public string Code { get; } 

        public FederalCategoryCodeGroup Group { get; }

        public string Description { get; }

        public bool AllowOfficial { get; set; } = true;

        public bool AllowPrivate { get; set; } = true;

        public bool RequiresDescription { get; set; }

        public FederalCategoryCodeAttribute(string code, FederalCategoryCodeGroup group, string description) {
            
            Code = code;
            Group = group;
            Description = description;
        }
    }
}
