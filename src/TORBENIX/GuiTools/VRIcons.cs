/*
 * Exposes the two MessageIcon values again as constants under this class.
 */
namespace TORBENIX.GuiTools
{
    public static class VRIcons
    {
        public const MessageIcon Info = MessageIcon.Info;
        public const MessageIcon Warning = MessageIcon.Warning;
    }
}
