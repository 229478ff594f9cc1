using System.Drawing;
using System.Windows.Forms;

namespace HS.Gui.Controls
{
    /// <summary>The heading of a form: the text of its token (or Heading) beside an image.</summary>
    public class FormHeading : Label
    {
        private string _token;

        public FormHeading()
        {
            Font = new Font(FontFamily.GenericSansSerif, 9.75F, FontStyle.Bold);
            TextAlign = ContentAlignment.MiddleLeft;
            ImageAlign = ContentAlignment.MiddleRight;
        }

        public string Heading
        {
            get { return Text; }
            set { Text = value; }
        }

        /// <summary>Puts the image at the right end of the heading (else behind the text).</summary>
        public bool positionImage
        {
            get { return ImageAlign == ContentAlignment.MiddleRight; }
            set { ImageAlign = value ? ContentAlignment.MiddleRight : ContentAlignment.MiddleCenter; }
        }

        /// <summary>Text key of the heading; shown while Heading is empty.</summary>
        public string Token
        {
            get { return _token; }
            set
            {
                _token = value;
                if (string.IsNullOrEmpty(Heading))
                    Text = HS.Services.Language.GetString(value);
            }
        }
    }
}
