// Replacement for the core of the Inklewriter library (third-party, served by no package registry): plays a story
// exported from inklewriter as JSON, from stitch to stitch along its diverts, up to its options.
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Inklewriter.MarkupConverters;
using Newtonsoft.Json.Linq;

namespace Inklewriter.Player
{
    public class Option
    {
        public string Text, LinkPath;
    }

    public class Chunk
    {
        public List<Paragraph> Paragraphs = new List<Paragraph>();
        public List<Option> Options = new List<Option>();
    }

    public class StoryPlayer
    {
        readonly JObject data;
        readonly IMarkupConverter markupConverter;

        public StoryPlayer(string json, IMarkupConverter markupConverter)
        {
            data = (JObject)JObject.Parse(json)["data"];
            this.markupConverter = markupConverter;
        }

        public Chunk Start() => Play((string)data["initial"]);

        public Chunk Choose(Option option) => Play(option.LinkPath);

        Chunk Play(string stitch)
        {
            var chunk = new Chunk();
            while (stitch != null)
            {
                var paragraph = new Paragraph { Text = "" };
                JToken content = data["stitches"][stitch]["content"];
                stitch = null;
                foreach (JToken item in content)
                {
                    if (item.Type == JTokenType.String) paragraph.Text = Convert((string)item);
                    else if (item["divert"] != null) stitch = (string)item["divert"];
                    else if (item["image"] != null) paragraph.Image = (string)item["image"];
                    else if (item["option"] != null)
                        chunk.Options.Add(new Option { Text = (string)item["option"], LinkPath = (string)item["linkPath"] });
                }
                if (paragraph.Image != null) paragraph.Text = markupConverter.ReplaceImageUrlMarkup(paragraph.Image) + paragraph.Text;
                chunk.Paragraphs.Add(paragraph);
            }
            return chunk;
        }

        string Convert(string text)
        {
            text = Regex.Replace(text, @"\*-(.*?)-\*", m => markupConverter.ReplaceBoldStyleMarkup(m.Groups[1].Value));
            text = Regex.Replace(text, @"/=(.*?)=/", m => markupConverter.ReplaceItalicStyleMarkup(m.Groups[1].Value));
            return Regex.Replace(text, @"\[(.*?)\|(.*?)\]", m => markupConverter.ReplaceLinkUrlMarkup(m.Groups[1].Value, m.Groups[2].Value));
        }
    }
}
