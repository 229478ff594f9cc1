/*
 * Property grid description given by a resource key such as ATT_CD_FOCUS_COLOR.
 */
using System;
using System.ComponentModel;

namespace OBTARIX.Gui
{
    [AttributeUsage(AttributeTargets.All)]
    public class CustomDescriptionAttribute : DescriptionAttribute
    {
        public CustomDescriptionAttribute(string resourceKey)
            : base(TextOf(resourceKey))
        {
        }

        /// <summary>The words of a key after its ATT_CDN_/ATT_CD_ prefix: ATT_CD_FOCUS_COLOR gives "Focus color".</summary>
        internal static string TextOf(string resourceKey)
        {
            string[] words = resourceKey.Split('_');
            string text = string.Join(" ", words, 2, words.Length - 2).ToLowerInvariant();
            return text.Length == 0 ? resourceKey : char.ToUpperInvariant(text[0]) + text.Substring(1);
        }
    }
}
