/*
 * Declares an AAC audio track type that adds no members of its own, so all its data and behaviour
 * come from AudioTrack.
 */
using System.Windows.Forms;
using System.Drawing.Design;
using System.Xml;


namespace TORBENIX.Projects
{

    public class AacAudioTrack : AudioTrack
    {
        #region ** ctor

        public AacAudioTrack()
        {
        }

        #endregion

    }
}
