/*
 * Fills one story line's text and image: if the paragraph names an image, its bare file name is
 * loaded as a sprite from Resources and shown at native size. The paragraph text is always set,
 * with a leading indent.
 */
using UnityEngine;
using UnityEngine.UI;
using Inklewriter.Player;
using System.Text.RegularExpressions;

namespace Inklewriter.Unity
{
    public class TextBlock : MonoBehaviour {
        public Text text;
        public Image image;

        public void Set(Paragraph p)
        {

            if (!string.IsNullOrEmpty(p.Image))
            {
                string src = FileNameWithoutExtension(p.Image);
                var sprite = Resources.Load<Sprite>(src);
                if (sprite)
                {
                    image.sprite = sprite;
                    image.SetNativeSize();
                }
            }

            // Slightly ugly
            text.text = "    " + p.Text;
        }



        string FileNameWithoutExtension(string path)
        {
            // Takes the last path segment before its extension, allowing a query string after it,
            // e.g. "art/cat.png" gives "cat".
            string pattern = @"[^/]*(?=\.[^.]+($|\?))";
            Match match = Regex.Match(path, pattern);
            return match.Groups[0].Value;
        }

    }
}
