/*
 * Base type for items on a disc menu. It holds a rectangle and the DiskMenu it belongs to, and it
 * writes its own XML through IXmlSerializable. Clone, ReadXml and WriteXml are virtual, so derived
 * elements add their own data. The parameterless constructor meets XmlSerializer's requirement,
 * and the other constructor takes the owning menu.
 */
using System;
using System.Drawing;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Runtime.CompilerServices;

using DVR.Basics;
using OBTARIX.Gui;

namespace TORBENIX.Projects.DiskMenus
{
	public class Element : IXmlSerializable, IDisposable, ICloneable
	{
		/// <summary>
		/// NonSerialized only affects the binary and SOAP formatters; the XML form holds whatever
		/// WriteXml writes.
		/// </summary>
		[NonSerialized]
		private Rectangle bounds;

		[NonSerialized]
		private DiskMenu menu;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Element() {
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Element(DiskMenu menu) {
			this.menu = menu;
		}


		#region Properties

		[CustomDisplayName("ATT_CDN_BOUNDS")]
		[CustomDescription("ATT_CD_BOUNDS")]
		[Browsable(true)]
		public Rectangle Bounds {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return bounds; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { bounds = value; }
		}

		[Browsable(false)]
		public DiskMenu Menu {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return menu; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { menu = value; }
		}

		/// <summary>
		/// Identifies the element among copies (CoverElement.Clone gives each copy a new one).
		/// </summary>
		[Browsable(false)]
		public string UniqueID { get; set; }
		#endregion

		/// <summary>
		/// Element implements IDisposable, so anyone who creates one is expected to call Dispose
		/// when it is no longer needed.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Dispose() {
			(this as ImageElement)?.Image?.Dispose();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual object Clone() {
			return MemberwiseClone();
		}

		#region IXmlSerializable Members

		/// <summary>
		/// GetSchema belongs to IXmlSerializable, and null is the conventional return when no
		/// schema is supplied.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public XmlSchema GetSchema() {
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void ReadXml(XmlReader reader) {
			// A derived element reads its own attributes first; this reads the last and consumes the element.
			bounds = DiskMenu.ReadValue(reader, "Bounds", bounds);
			reader.Skip();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void WriteXml(XmlWriter writer) {
			// Every value is an attribute of the element, named after its property.
			DiskMenu.WriteValue(writer, "Bounds", bounds);
		}
		#endregion
	}
}
