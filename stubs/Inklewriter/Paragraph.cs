// Replacement for the core of the Inklewriter library (third-party, served by no package registry): a story's paragraph.
namespace Inklewriter.Player
{
    public class Paragraph
    {
        public string Text { get; set; }
        public string Image { get; set; }
    }
}
