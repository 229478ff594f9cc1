/*
 * A button or label on a menu page (MenuTrack.TrackList): a text element whose Bounds are its
 * thumbnail's area, with its label area and label, the previews of its title, and the frame it
 * jumps to. Written as XML like the other elements, its label and previews as child elements.
 */
using System.Drawing;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace TORBENIX.Projects.DiskMenus
{
    public class DiskTrack : TextElement
    {
        /// <summary>The label and the two previews, written as child elements of these names.</summary>
        static readonly string[] Parts = { "DldMenuTrack", "PrevPortraitTrack", "PrevNormalTrack" };
        DiskTrack[] parts = new DiskTrack[3];

        public DiskTrack()
        {
        }

        public DiskTrack(int id, Rectangle rect, DvrTrackType type)
        {
            ID = id;
            Bounds = rect;
            TrackType = type;
        }

        /// <summary>A button that plays title jumpTitle from frame jumpFrame.</summary>
        public DiskTrack(int id, Rectangle rect, DvrTrackType type, int jumpFrame, int jumpTitle)
            : this(id, rect, type)
        {
            JumpFrame = jumpFrame;
            Link = new Link(LinkType.Title, jumpTitle);
        }

        public DvrTrackType TrackType { get; set; }

        /// <summary>Where the label goes.</summary>
        public Rectangle TrackLabel { get; set; }

        public int JumpFrame { get; set; }

        /// <summary>The picture shown in Bounds; made again from the rendered background when the layout is set (not written).</summary>
        public Image Thumbnail { get; private set; }

        /// <summary>The label, in TrackLabel (none with label level 3).</summary>
        public DiskTrack DldMenuTrack { get { return parts[0]; } set { parts[0] = value; } }

        public DiskTrack PrevPortraitTrack { get { return parts[1]; } set { parts[1] = value; } }

        public DiskTrack PrevNormalTrack { get { return parts[2]; } set { parts[2] = value; } }

        public DiskTrack ChangeTrackThumbnailImage(Image image)
        {
            Thumbnail = image;
            return this;
        }

        /// <summary>The button opens menu view viewId.</summary>
        public DiskTrack AddDldView(int viewId)
        {
            Link = new Link(LinkType.Menu, viewId);
            return this;
        }

        public override object Clone()
        {
            DiskTrack copy = (DiskTrack)base.Clone();
            copy.parts = parts.Select(track => (DiskTrack)track?.Clone()).ToArray();
            return copy;
        }

        public override void ReadXml(XmlReader reader)
        {
            XElement element = (XElement)XNode.ReadFrom(reader);
            parts = new DiskTrack[3];
            for (int n = 0; n < Parts.Length; n++)
                if (element.Element(Parts[n]) != null)
                    (parts[n] = new DiskTrack()).ReadXml(DiskMenu.Reader(element.Element(Parts[n])));
            reader = DiskMenu.Reader(element);
            TrackType = DiskMenu.ReadValue(reader, "TrackType", TrackType);
            TrackLabel = DiskMenu.ReadValue(reader, "TrackLabel", TrackLabel);
            JumpFrame = DiskMenu.ReadValue(reader, "JumpFrame", JumpFrame);
            base.ReadXml(reader);
        }

        public override void WriteXml(XmlWriter writer)
        {
            base.WriteXml(writer);
            DiskMenu.WriteValue(writer, "TrackType", TrackType);
            DiskMenu.WriteValue(writer, "TrackLabel", TrackLabel);
            DiskMenu.WriteValue(writer, "JumpFrame", JumpFrame);
            for (int n = 0; n < Parts.Length; n++)
                if (parts[n] != null)
                {
                    writer.WriteStartElement(Parts[n]);
                    parts[n].WriteXml(writer);
                    writer.WriteEndElement();
                }
        }
    }
}
