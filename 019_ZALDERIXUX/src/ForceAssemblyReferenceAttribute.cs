/*
 * Assembly-level attribute taking a Type; its constructor stores nothing.
 */
using System;

namespace ZALDERIX.UX
{
    [AttributeUsage(AttributeTargets.Assembly)]
    public class ForceAssemblyReferenceAttribute : Attribute
    {
        public ForceAssemblyReferenceAttribute(Type forcedType)
        {
        }
    }
}
