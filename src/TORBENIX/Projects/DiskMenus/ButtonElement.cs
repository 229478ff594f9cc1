/*
 * Menu element that can be linked. On top of Element's bounds and menu it adds a numeric ID, a
 * Link and a flag for rendering only the highlight. The Link object is hidden from the property
 * grid. LinkedType, LinkedTarget and LinkedChapter appear there as separate editable values, and
 * the last two are edited through their own type converters. Clone, ReadXml and WriteXml override
 * Element's virtual members, so a call through an Element reference reaches the versions in this
 * class.
 */
using System;
using System.Diagnostics;
using System.Xml;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Runtime.CompilerServices;

using DVR.Basics;
using OBTARIX.Gui;

namespace TORBENIX.Projects.DiskMenus
{
	public class ButtonElement : Element
	{
		/// <summary>
		/// These fields take part in XML only through the ReadXml and WriteXml overrides, because
		/// NonSerialized has no effect on XmlSerializer.
		/// </summary>
		[NonSerialized]
		private int id;

		[NonSerialized]
		private Link link;

		[NonSerialized]
		private bool renderOnlyHighlight;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ButtonElement() {
			link = new Link();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ButtonElement(DiskMenu menu) {
			Menu = menu;
			link = new Link();
		}


		#region ICloneable Members

		/// <summary>
		/// Returns object, so callers cast the result; a caller holding an Element reference still
		/// reaches this override.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override object Clone() {
			ButtonElement copy = (ButtonElement)base.Clone();
			copy.link = link == null ? null : new Link(link);
			return copy;
		}
		#endregion

		#region Properties

		/// <summary>
		/// Hidden from the property grid, and DebuggerStepThrough on both accessors makes the
		/// debugger step over them.
		/// </summary>
		[Browsable(false)]
		public int ID {
			[DebuggerStepThrough]
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return id; }
			[DebuggerStepThrough]
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { id = value; }
		}

		/// <summary>
		/// Browsable(false), so the grid never edits the Link object directly; the three Linked*
		/// properties below appear there instead.
		/// </summary>
		[Browsable(false)]
		public Link Link {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return link; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { link = value; }
		}

		[CustomDisplayName("ATT_CDN_LINKED_TYPE")]
		[CustomDescription("ATT_CD_LINKED_TYPE")]
		[Browsable(true)]
		public LinkType LinkedType {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return link.Type; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { link.Type = value; }
		}

		/// <summary>
		/// The TypeConverter makes the property grid show and parse this int through
		/// LinkTargetConverter rather than as a plain number.
		/// </summary>
		[CustomDisplayName("ATT_CDN_LINKED_TARGET")]
		[CustomDescription("ATT_CD_LINKED_TARGET")]
		[Browsable(true)]
		[TypeConverter(typeof(LinkTargetConverter))]
		public int LinkedTarget {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return link.Target; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { link.Target = value; }
		}

		/// <summary>
		/// Same pattern as LinkedTarget, but the conversion goes through LinkChapterConverter.
		/// </summary>
		[CustomDisplayName("ATT_CDN_LINKED_CHAPTER")]
		[CustomDescription("ATT_CD_LINKED_CHAPTER")]
		[Browsable(true)]
		[TypeConverter(typeof(LinkChapterConverter))]
		public int LinkedChapter {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return link.Chapter; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { link.Chapter = value; }
		}

		[CustomDisplayName("ATT_CDN_RENDER_ONLY_HIGHLIGHT")]
		[CustomDescription("ATT_CD_RENDER_ONLY_HIGHLIGHT")]
		[Browsable(true)]
		public bool RenderOnlyHighlight {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return renderOnlyHighlight; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { renderOnlyHighlight = value; }
		}
		#endregion

		#region IXmlSerializable Members

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void ReadXml(XmlReader reader) {
			id = DiskMenu.ReadValue(reader, "ID", id);
			renderOnlyHighlight = DiskMenu.ReadValue(reader, "RenderOnlyHighlight", renderOnlyHighlight);
			link = new Link(DiskMenu.ReadValue(reader, "Type", LinkType.Empty), DiskMenu.ReadValue(reader, "Target", 0));
			link.Chapter = DiskMenu.ReadValue(reader, "Chapter", 0);
			base.ReadXml(reader);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void WriteXml(XmlWriter writer) {
			base.WriteXml(writer);
			DiskMenu.WriteValue(writer, "ID", id);
			DiskMenu.WriteValue(writer, "RenderOnlyHighlight", renderOnlyHighlight);
			// The link's values under the names of its XmlAttribute marks.
			DiskMenu.WriteValue(writer, "Type", link.Type);
			DiskMenu.WriteValue(writer, "Target", link.Target);
			DiskMenu.WriteValue(writer, "Chapter", link.Chapter);
		}
		#endregion
	}
}
