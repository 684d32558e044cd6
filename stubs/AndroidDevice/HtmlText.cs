// Stands in for an Android phone's web view display: the loaded page's markup shown as lines of text (no browser engine runs).
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;

namespace AndroidDevice
{
    /// <summary>
    /// Turns a page into the lines a reader sees: headings, paragraphs and table rows become lines,
    /// pictures show their alternative text, inputs show their value or hint, and elements the user
    /// can tap or type in show the script they run.
    /// </summary>
    internal static class HtmlText
    {
        static readonly Regex hidden = new Regex(@"<(head|script|style)\b.*?</\1\s*>|<!--.*?-->|<![^>]*>", RegexOptions.Singleline | RegexOptions.IgnoreCase);
        static readonly Regex tag = new Regex(@"<(/?)([a-zA-Z0-9]+)((?:\s+[^\s=>/]+(?:\s*=\s*(?:'[^']*'|""[^""]*""|[^\s>]+))?)*)\s*/?>", RegexOptions.Singleline);
        static readonly Regex attribute = new Regex(@"([^\s=>/]+)(?:\s*=\s*('([^']*)'|""([^""]*)""|([^\s>]+)))?", RegexOptions.Singleline);
        static readonly HashSet<string> blocks = new HashSet<string> { "p", "div", "h1", "h2", "h3", "h4", "h5", "h6", "tr", "table", "br", "li", "ul", "ol", "body", "html", "hr" };

        public static List<string> Lines(string html)
        {
            if (string.IsNullOrEmpty(html))
            {
                return new List<string>();
            }
            string text = hidden.Replace(html, "");
            text = tag.Replace(text, match =>
            {
                bool closing = match.Groups[1].Value == "/";
                string name = match.Groups[2].Value.ToLowerInvariant();
                Dictionary<string, string> attributes = attributesOf(match.Groups[3].Value);
                string shown = "";
                if (!closing)
                {
                    string events = string.Join(" ", attributes.Where(a => a.Key.StartsWith("on")).Select(a => a.Key + ": " + a.Value));
                    if (name == "img")
                    {
                        // The picture (its file, as the screen names shown images) and its alternative text.
                        string picture = attributes.TryGetValue("src", out string src) ? src.Substring(src.LastIndexOf('/') + 1) : null;
                        attributes.TryGetValue("alt", out string alt);
                        shown = "[" + (picture != null && alt != null ? picture + ": " + alt : picture ?? alt ?? "image") + "]";
                    }
                    else if (name == "input" || name == "textarea")
                    {
                        attributes.TryGetValue("value", out string value);
                        attributes.TryGetValue("placeholder", out string placeholder);
                        shown = "[input" + (attributes.TryGetValue("type", out string type) ? " " + type : "") + " \"" + (value ?? "") + "\"" + (string.IsNullOrEmpty(placeholder) ? "" : " placeholder \"" + placeholder + "\"") + "]";
                    }
                    if (events.Length > 0)
                    {
                        shown += "(" + events + ") ";
                    }
                }
                if (name == "td" || name == "th")
                {
                    shown = " " + shown;
                }
                return blocks.Contains(name) ? "\n" + shown : shown;
            });
            return text.Split('\n')
                .Select(line => Regex.Replace(WebUtility.HtmlDecode(line), @"\s+", " ").Trim())
                .Where(line => line.Length > 0)
                .ToList();
        }

        static Dictionary<string, string> attributesOf(string text)
        {
            Dictionary<string, string> attributes = new Dictionary<string, string>();
            foreach (Match match in attribute.Matches(text))
            {
                string value = match.Groups[3].Success ? match.Groups[3].Value : match.Groups[4].Success ? match.Groups[4].Value : match.Groups[5].Value;
                attributes[match.Groups[1].Value.ToLowerInvariant()] = WebUtility.HtmlDecode(value);
            }
            return attributes;
        }
    }
}
