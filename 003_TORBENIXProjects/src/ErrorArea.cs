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
            /// <summary>
            /// venmember definition
            /// </summary>
            None,
            /// <summary>
            /// venmember definition
            /// </summary>
            Converted,
            /// <summary>
            /// venmember definition
            /// </summary>
            Ignored
        }

        /// <summary>
        /// Defines which pid causes error
        /// </summary>
        [XmlArray()]
        public List<long> PidList
        {
            // Always returns null, even after PIDs are assigned.
            get { return null; }
            set { }
        }

        /// <summary>
        /// Status of error area
        /// </summary>
        public Status ErrorStatus
        {
            // Always reports Status.None, so Converted and Ignored are never read back.
            get { return Status.None; }
            set { }
        }

        /// <summary>
        /// venmember definition
        /// </summary>
        public override object Clone()
        {
            // Returns null rather than a copy.
            return null;
        }
    }
}
