/*
 * Builds the HTML body of a support mail from the sender's details, optional extra key-value lines
 * and the message text. Every value is HTML-encoded, so any markup characters in it show as plain
 * text.
 */
using System.Collections.Generic;
using System.Net;
using System.Text;

namespace TORBENIX.Support
{
    /// <summary>The body of a support mail in HTML.</summary>
    internal static class HtmlMail
    {
        internal static string Build(bool heading, string subject, string name, string street, string city, string email, string text, IEnumerable<KeyValuePair<string, string>> additionals)
        {
            StringBuilder html = new StringBuilder("<html><body>");
            // The subject appears as a level-3 title only when heading is set.
            if (heading)
                html.Append("<h3>").Append(WebUtility.HtmlEncode(subject)).Append("</h3>");
            html.Append("<p>").Append(WebUtility.HtmlEncode(name)).Append("<br>").Append(WebUtility.HtmlEncode(street))
                .Append("<br>").Append(WebUtility.HtmlEncode(city)).Append("<br>").Append(WebUtility.HtmlEncode(email)).Append("</p>");
            // A null additionals list adds no lines, the same as an empty one.
            foreach (KeyValuePair<string, string> value in additionals ?? new KeyValuePair<string, string>[0])
                html.Append("<p>").Append(WebUtility.HtmlEncode(value.Key)).Append(": ").Append(WebUtility.HtmlEncode(value.Value)).Append("</p>");
            // Encoding runs before the newline replacement, so the inserted br tags stay markup;
            // "a\nb" becomes "a<br>b".
            html.Append("<p>").Append(WebUtility.HtmlEncode(text).Replace("\n", "<br>")).Append("</p></body></html>");
            return html.ToString();
        }
    }
}
