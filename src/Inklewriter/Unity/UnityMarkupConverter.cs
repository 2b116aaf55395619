/*
 * Turns story markup into Unity rich text: a link keeps only its label, an image becomes an empty
 * string, and bold or italic text is wrapped in b or i tags.
 */
using Inklewriter.MarkupConverters;

namespace Inklewriter.Unity
{
    public class UnityMarkupConverter : IMarkupConverter
    {
        public string ReplaceLinkUrlMarkup(string url, string label)
        {
            return label;
        }

        public string ReplaceImageUrlMarkup(string url)
        {
            return string.Empty;
        }

        public string ReplaceBoldStyleMarkup(string text)
        {
            return string.Format("<b>{0}</b>", text);
        }

        public string ReplaceItalicStyleMarkup(string text)
        {
            return string.Format("<i>{0}</i>", text);
        }
    }
}
