/*
 * Button element that also carries a picture. It adds a file path, a loaded Image, a stretch mode
 * and an aspect ratio, and it keeps the ID, link and highlight flag it inherits from
 * ButtonElement. In the property grid, ImageFile is edited with FileNameEditor, which opens a file
 * dialog. Image has a protected setter, so only this class and its subclasses can replace the
 * picture.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.ComponentModel;
using System.Runtime.CompilerServices;

using DVR.Basics;
using OBTARIX.Gui;

namespace TORBENIX.Projects.DiskMenus
{
	public class ImageElement : ButtonElement
	{
		/// <summary>
		/// These fields reach XML only through this class's ReadXml and WriteXml overrides, since
		/// XmlSerializer ignores NonSerialized.
		/// </summary>
		[NonSerialized]
		private string imgFile;

		[NonSerialized]
		private Image img;

		[NonSerialized]
		private ImageStretchMode stretchMode;

		[NonSerialized]
		private ImageAspectRatio aspectRatio;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ImageElement() {
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ImageElement(DiskMenu menu) {
			Menu = menu;
		}


		#region ICloneable Members

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override object Clone() {
			ImageElement copy = (ImageElement)base.Clone();
			copy.img = (Image)img?.Clone();
			return copy;
		}
		#endregion

		#region Properties

		[CustomDisplayName("ATT_CDN_IMAGE_FILE")]
		[CustomDescription("ATT_CD_IMAGE_FILE")]
		[Browsable(true)]
		[Editor(typeof(FileNameEditor), typeof(UITypeEditor))]
		public string ImageFile {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return imgFile; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set {
				imgFile = value;
				if (File.Exists(value))
					img = DiskMenu.LoadImage(value);
			}
		}

		/// <summary>
		/// The getter is public but the setter is protected, so the property grid lists Image as
		/// read-only.
		/// </summary>
		[CustomDisplayName("ATT_CDN_IMAGE")]
		[CustomDescription("ATT_CD_IMAGE")]
		[Browsable(true)]
		public Image Image {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return img; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			protected set { img = value; }
		}

		[CustomDisplayName("ATT_CDN_STRETCH_MODE")]
		[CustomDescription("ATT_CD_STRETCH_MODE")]
		[Browsable(true)]
		public ImageStretchMode StretchMode {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return stretchMode; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { stretchMode = value; }
		}

		[CustomDisplayName("ATT_CDN_ASPECT_RATIO")]
		[CustomDescription("ATT_CD_ASPECT_RATIO")]
		[Browsable(true)]
		public ImageAspectRatio AspectRatio {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return aspectRatio; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { aspectRatio = value; }
		}
		#endregion

		#region IXmlSerializable Members

		/// <summary>
		/// Overrides ButtonElement's reader, so reading XML through any base reference uses this
		/// version for images.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void ReadXml(XmlReader reader) {
			imgFile = DiskMenu.ReadValue(reader, "ImageFile", imgFile);
			stretchMode = DiskMenu.ReadValue(reader, "StretchMode", stretchMode);
			aspectRatio = DiskMenu.ReadValue(reader, "AspectRatio", aspectRatio);
			string data = reader.GetAttribute("Image");
			if (data != null)
				using (MemoryStream stream = new MemoryStream(Convert.FromBase64String(data)))
				using (Image image = Image.FromStream(stream))
					img = DiskMenu.CopyBitmap32(image);
			base.ReadXml(reader);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void WriteXml(XmlWriter writer) {
			base.WriteXml(writer);
			DiskMenu.WriteValue(writer, "ImageFile", imgFile);
			DiskMenu.WriteValue(writer, "StretchMode", stretchMode);
			DiskMenu.WriteValue(writer, "AspectRatio", aspectRatio);
			// The picture itself goes with the element (PNG, base64), so the menu needs no other file.
			if (img != null)
				using (MemoryStream stream = new MemoryStream()) {
					img.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
					writer.WriteAttributeString("Image", Convert.ToBase64String(stream.ToArray()));
				}
		}
		#endregion
	}
}
