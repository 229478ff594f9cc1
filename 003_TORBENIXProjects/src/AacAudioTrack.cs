/*
 * Declares an AAC audio track type that adds no members of its own, so all its data and behaviour
 * come from AudioTrack.
 */
using System.Windows.Forms;
using System.Drawing.Design;
using System.Xml;
using OBTARIX.Framework;
using OBTARIX.Framework.Gui;
using OBTARIX.Framework.Xml;
using OBTARIX.Framework.Drawing;
using OBTARIX.Framework.Drawing.ImageManager;
using OBTARIX.Framework.Drawing.Filters;
using OBTARIX.Framework.Security;
using OBTARIX.Framework.Drawing.CoordinateTransform;


namespace TORBENIX.Projects
{
    using Xml = TORBENIX.Projects.Xml;

    public class AacAudioTrack : AudioTrack
    {
        #region ** ctor

        public AacAudioTrack()
        {
        }

        #endregion

    }
}
