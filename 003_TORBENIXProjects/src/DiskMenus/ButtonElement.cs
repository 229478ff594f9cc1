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
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ButtonElement(DiskMenu menu) {
		}


		#region ICloneable Members

		/// <summary>
		/// Returns object, so callers cast the result; a caller holding an Element reference still
		/// reaches this override.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override object Clone() {
			return null;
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
			get { return 0; }
			[DebuggerStepThrough]
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { }
		}

		/// <summary>
		/// Browsable(false), so the grid never edits the Link object directly; the three Linked*
		/// properties below appear there instead.
		/// </summary>
		[Browsable(false)]
		public Link Link {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return null; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { }
		}

		[CustomDisplayName("ATT_CDN_LINKED_TYPE")]
		[CustomDescription("ATT_CD_LINKED_TYPE")]
		[Browsable(true)]
		public LinkType LinkedType {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return LinkType.Empty; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { }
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
			get { return 0; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { }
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
			get { return 0; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { }
		}

		[CustomDisplayName("ATT_CDN_RENDER_ONLY_HIGHLIGHT")]
		[CustomDescription("ATT_CD_RENDER_ONLY_HIGHLIGHT")]
		[Browsable(true)]
		public bool RenderOnlyHighlight {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return false; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { }
		}
		#endregion

		#region IXmlSerializable Members

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void ReadXml(XmlReader reader) {
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void WriteXml(XmlWriter writer) {
		}
		#endregion
	}
}
