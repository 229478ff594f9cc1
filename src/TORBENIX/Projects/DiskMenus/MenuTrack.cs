/*
 * One page of a laid-out menu (DiskMenu.MenuList): its buttons and labels (TrackList) on a grid of
 * the menu frame, the label level it was built for and its rendered background video. Written as
 * XML by XmlSerializer, inside the menu's XML.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Xml.Serialization;
using TORBENIX.Projects.DiskConfiguration;

namespace TORBENIX.Projects.DiskMenus
{
    public class MenuTrack
    {
        int columns = 1, rows = 1;
        /// <summary>Where a label starts in its grid cell, as a share of the cell's height; the thumbnail ends there.</summary>
        double labelTop = 1;

        public MenuTrack()
        {
        }

        /// <param name="index">The page's place in its menu.</param>
        /// <param name="tracks">Number of buttons to start with, without areas yet.</param>
        public MenuTrack(int index, int tracks, DiskConfig conf)
        {
            Index = index;
            TrackList = Enumerable.Range(0, tracks).Select(n => new DiskTrack(n, Rectangle.Empty, DvrTrackType.Track)).ToList();
        }

        [XmlAttribute]
        public int Index { get; set; }

        /// <summary>0 no menu, 1 small menu, 2 large menu, 3 only buttons.</summary>
        [XmlAttribute]
        public int LabelLevel { get; set; }

        [XmlAttribute]
        public int LabelLevelTracks { get; set; }

        [XmlAttribute]
        public int TracksPerMenu { get; set; }

        /// <summary>The buttons show previews of their titles.</summary>
        [XmlAttribute]
        public bool Preview { get; set; }

        /// <summary>The page's rendered background (MPEG-2).</summary>
        [XmlAttribute]
        public string VideoFile { get; set; }

        [XmlAttribute]
        public string Description { get; set; }

        [XmlElement("DiskTrack")]
        public List<DiskTrack> TrackList { get; set; } = new List<DiskTrack>();

        /// <summary>The page becomes a grid of columns x rows buttons, numbered from 0, whose areas the SetTracksLarge methods set.</summary>
        public void SetTracksSmall(int columns, int rows)
        {
            this.columns = columns;
            this.rows = rows;
            TrackList = new MenuTrack(Index, columns * rows, null).TrackList;
        }

        /// <summary>
        /// Each button's label: the lower part of its grid cell, from labelTop (a share of the cell's
        /// height), as wide as its thumbnail. Width and height are the thumbnail's largest size and
        /// gap the space between cells, as shares of the frame.
        /// </summary>
        public void SetTracksLargeThumbsLbl(double width, double height, double gap, double labelTop, DiskConfig conf)
        {
            this.labelTop = labelTop;
            for (int n = 0; n < TrackList.Count; n++)
            {
                Rectangle thumb = Thumbnail(n, width, height, gap, conf), cell = Cell(n, gap, conf);
                TrackList[n].TrackLabel = new Rectangle(thumb.X, cell.Y + (int)(labelTop * cell.Height), thumb.Width, cell.Height - (int)(labelTop * cell.Height));
            }
        }

        /// <summary>Each button's thumbnail: centred at the top of its grid cell, above its label.</summary>
        public void SetTracksLargeThumbs(double width, double height, double gap, DiskConfig conf)
        {
            for (int n = 0; n < TrackList.Count; n++)
                TrackList[n].Bounds = Thumbnail(n, width, height, gap, conf);
        }

        Rectangle Thumbnail(int n, double width, double height, double gap, DiskConfig conf)
        {
            Rectangle cell = Cell(n, gap, conf);
            int w = Math.Min(cell.Width, (int)(width * conf.Width)), h = Math.Min((int)(labelTop * cell.Height), (int)(height * conf.Height));
            return new Rectangle(cell.X + (cell.Width - w) / 2, cell.Y, w, h);
        }

        /// <summary>The grid cell of button n: the frame below its top quarter (the title), in columns x rows.</summary>
        Rectangle Cell(int n, double gap, DiskConfig conf)
        {
            int g = (int)(gap * conf.Width), top = conf.Height / 4;
            int w = (conf.Width - g) / columns - g, h = (conf.Height - top - g) / rows - g;
            return new Rectangle(g + n % columns * (w + g), top + n / columns * (h + g), w, h);
        }

        public MenuTrack Clone()
        {
            MenuTrack copy = (MenuTrack)MemberwiseClone();
            copy.TrackList = TrackList.ConvertAll(track => (DiskTrack)track.Clone());
            return copy;
        }
    }
}
