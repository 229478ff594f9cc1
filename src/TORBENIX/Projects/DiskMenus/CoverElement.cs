/*
 * Represents a disc-menu image element that adds a shadow colour, which can be edited in a
 * property grid. Clone gives an independent copy, and XML reading and writing add the shadow colour
 * to the base element's.
 */
using System;
using System.Xml;
using System.ComponentModel;
using System.Drawing.Design;
using System.Drawing;

using OBTARIX.Gui;
using System.ComponentModel.Design.Serialization;

namespace TORBENIX.Projects.DiskMenus
{

    public class CoverElement : ImageElement
    {
        /// <summary>
        /// Holds Color.Empty until it is set.
        /// </summary>
        Color shadowColor;

        #region ** ctor / dtor

        public CoverElement()
        {
        }

        public CoverElement(DiskMenu menu)
            : base(menu)
        {
        }

        #endregion

        #region ** clone

        public override object Clone()
        {
            // MemberwiseClone copies fields shallowly, so the Color struct is copied by value, but
            // without the step below the bitmap reference would be shared.
            CoverElement e = (CoverElement)MemberwiseClone();
            e.Link = Link == null ? null : new Link(Link);

            if (Image != null)
            {
                e.Image = (Bitmap)Image.Clone();
            }

            // A new identifier keeps the copy distinct from the original, which would otherwise
            // carry the same UniqueID.
            e.UniqueID = Guid.NewGuid().ToString();

            return e;
        }

        #endregion

        #region ** properties

        #region (+) ShadowColor

        /// <summary>
        /// Gets or sets the shadow color.
        /// </summary>
        [
        CustomDescription("ATT_CD_SHADOW_COLOR"),
        CustomDisplayName("ATT_CDN_SHADOW_COLOR"),
        Editor(typeof(Design.ColorEditorEx), typeof(System.Drawing.Design.UITypeEditor)),
        Browsable(true)
        ]
        public Color ShadowColor
        {
            get { return shadowColor; }
            set { this.shadowColor = value; }
        }

        #endregion

        #endregion

        public override void ReadXml(XmlReader reader)
        {
            shadowColor = DiskMenu.ReadValue(reader, "ShadowColor", shadowColor);
            base.ReadXml(reader);
        }
        public override void WriteXml(XmlWriter writer)
        {
            base.WriteXml(writer);
            DiskMenu.WriteValue(writer, "ShadowColor", shadowColor);
        }
    }
}
