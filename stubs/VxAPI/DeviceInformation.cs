/*
 * Stand-in for the VxAPI capture-card driver: one capture device as the driver lists it.
 */
namespace VxAPI
{
    public class DeviceInformation
    {
        public int Number { get; set; }
        public string DeviceName { get; set; }
    }
}
