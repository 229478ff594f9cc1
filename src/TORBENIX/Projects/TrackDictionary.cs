/*
 * A serializable dictionary of tracks keyed by a long value.
 */
using System;
using System.Collections.Generic;
using DVR.Basics;
using System.Xml.Serialization;

namespace TORBENIX.Projects
{
    [Serializable()]
    public class TrackDictionary : Dictionary<long, Track>
    {
        public TrackDictionary()
            :
            base()
        { }
    }
}
