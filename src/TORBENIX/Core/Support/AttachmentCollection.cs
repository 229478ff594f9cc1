using System.Collections.Generic;

namespace TORBENIX.Core.Support
{
    /// <summary>The files attached to a support mail.</summary>
    public class AttachmentCollection : List<string>
    {
    }
}
