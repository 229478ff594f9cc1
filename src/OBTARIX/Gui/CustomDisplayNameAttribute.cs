/*
 * Property grid display name given by a resource key such as ATT_CDN_FOCUS_COLOR, shown as
 * "Focus color".
 */
using System;
using System.ComponentModel;

namespace OBTARIX.Gui
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Class)]
    public class CustomDisplayNameAttribute : DisplayNameAttribute
    {
        public CustomDisplayNameAttribute(string resourceKey)
            : base(CustomDescriptionAttribute.TextOf(resourceKey))
        {
        }
    }
}
