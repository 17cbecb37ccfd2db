using System;

namespace ZALDERIX.Domain.Models.Expenses
{
    /// <summary>Describes a federal category group for expenses.</summary>
    [AttributeUsageAttribute(AttributeTargets.Field, AllowMultiple = false)]
    public sealed class FederalCategoryCodeGroupAttribute : Attribute
    {
        /// <summary>Gets the code of the group.</summary>
        public string Code { get; }

        /// <summary>Gets the name of the group.</summary>
        public string Name { get; }

        /// <summary>Initializes a new instance of the <see cref="FederalCategoryCodeGroupAttribute"/> class.</summary>
        /// <param name="code">The code of the group.</param>
        /// <param name="name">The name of the group.</param>
        public FederalCategoryCodeGroupAttribute(string code, string name)
        {
            Code = code;
            Name = name;
        }
    }
}
