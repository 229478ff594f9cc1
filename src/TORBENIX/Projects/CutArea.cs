/*
 * Cut range as a BaseArea subclass. It can be created empty for XmlSerializer or from two
 * Timestamps, and it overrides Clone.
 */
using System.Runtime.CompilerServices;

using DVR.Basics;
using TORBENIX.Basics;

namespace TORBENIX.Projects
{
	/// <summary>
	/// Cutted area
	/// </summary>
	public class CutArea : BaseArea
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CutArea() : base() {
		}

		/// <summary>
		/// Takes only Timestamps; the long Start and End positions are not among its arguments.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CutArea(Timestamp startTime, Timestamp endTime) {
			StartTime = startTime;
			EndTime = endTime;
		}

		/// <summary>
		/// Clone
		/// </summary>
		/// <returns>A copy of this instance</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override object Clone() {
			CutArea area = new CutArea();
			CopyTo(area);
			return area;
		}
	}
}
