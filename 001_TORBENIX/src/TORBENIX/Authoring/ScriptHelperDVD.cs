using System.IO;
using System.Xml;
using System.Collections.Generic;
using TORBENIX.Projects;
using TORBENIX.Projects.DiskMenus;
using TORBENIX.Support;

namespace TORBENIX.Authoring
{
    public class ScriptHelperDVD : ScriptHelperBase
    {
        private enum TrackKind
        {
            Chapter,
            Audio,
            Subtitle
        }

        const int ERROR_CANCELLED = 11;
        const int USER_NEW = 12;
        const int USER_LOAD = 13;
        const int USER_ERASE = 14;
        const int USER_BURN = 15;
        private string imagePath;
        private MemoryStream ms;
        //xml offsets
        private List<long> pgcOffset = new List<long>();
        private List<long> vobOffset = new List<long>();
        private List<long> pgOffset = new List<long>();
        public override bool Setup(Project project)
        {
            return false;
        }

        private int SortStreams(int compressSize, int streamCount, TrackKind type)
        {
            return 0;
        }
        public override bool Abort()
        {
            return false;
        }
        public override bool Run()
        {
            return false;
        }
        public override bool Done()
        {
            return false; 
        }
        public bool CreateScript()
        {
            return false; 
        }

        public void CreateMenusScript(XmlWriter writer)
        {
            
        }
        private void WriteMenuScript(XmlWriter writer)
        {
            
        }

        private void WriteMenu(XmlWriter writer, DiskMenu menu, int menuIndex)
        {
            
        }
        private void WriteButton(  XmlWriter writer, 
                                    ButtonElement button,
                                    int id,
                                    int iDecoderNum, 
                                    float x, 
                                    float y, 
                                    DiskMenu menu)
        {
            
        }
        private void WritePalGroup(XmlWriter writer)
        {
            
        }
        private void WriteRawImages()
        {
            
        }

        private long FindPicOffset(long timeStamp)
        {
            return 0;
        }

        private void WriteVobScript(XmlWriter writer, VideoTrack track, int titleIndex)
        {
        
        }
        
        private int WriteVobsScript(XmlWriter writer, int titleIndex)
        {
			return 0;
        }
    }
}
