using System.Collections.Generic;
using System.Xml.Serialization;

namespace TORBENIX.Projects
{
    /// <summary>
    /// Defines area of PES error
    /// </summary>
    public class ErrorArea : BaseArea
    {
        /// <summary>
        /// Backing fields for PidList and ErrorStatus; the properties do not use them.
        /// </summary>
        List<long> pidList;
        Status status;

        /// <summary>
        /// Status of error area
        /// </summary>
        public enum Status
        {
            None,
            Converted,
            Ignored
        }

        /// <summary>
        /// Defines which pid causes error
        /// </summary>
        [XmlArray()]
        public List<long> PidList
        {
            get { return pidList; }
            set { pidList = value; }
        }

        /// <summary>
        /// Status of error area
        /// </summary>
        public Status ErrorStatus
        {
            get { return status; }
            set { status = value; }
        }

        public override object Clone()
        {
            ErrorArea area = new ErrorArea();
            CopyTo(area);
            area.pidList = pidList == null ? null : new List<long>(pidList);
            area.status = status;
            return area;
        }
    }
}
