/*
 * Stand-in for the VxAPI capture-card driver: the members the support part calls, with one
 * simulated capture device.
 */
namespace VxAPI
{
    public class VideoCapture
    {
        private DeviceInformation[] _devices = new DeviceInformation[0];

        /// <summary>Starts the driver; it then lists its one simulated device.</summary>
        public bool InitializeDriver()
        {
            _devices = new[] { new DeviceInformation { Number = 0, DeviceName = "Simulated Capture Device" } };
            return true;
        }

        /// <summary>The devices of the running driver (none before InitializeDriver or after ShutDown).</summary>
        public DeviceInformation[] DeviceInformation
        {
            get { return _devices; }
        }

        public void ShutDown()
        {
            _devices = new DeviceInformation[0];
        }
    }
}
