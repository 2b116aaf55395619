// Replacement for the core of the Inklewriter library (third-party, served by no package registry): turns inklewriter's markup.
namespace Inklewriter.MarkupConverters
{
    public interface IMarkupConverter
    {
        string ReplaceLinkUrlMarkup(string url, string label);
        string ReplaceImageUrlMarkup(string url);
        string ReplaceBoldStyleMarkup(string text);
        string ReplaceItalicStyleMarkup(string text);
    }
}
