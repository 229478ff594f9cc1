/*
 * Link targets from Empty as 0 to Subtitle as 4, converted by EnumConverter.
 */
using System.ComponentModel;

namespace TORBENIX.Projects.DiskMenus
{
    [TypeConverter(typeof(EnumConverter))]
    public enum LinkType : int
    {
        Empty,
        Title,
        Menu,
        Audio,
        Subtitle
    }
}
