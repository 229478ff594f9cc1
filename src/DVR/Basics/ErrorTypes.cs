/*
 * Kinds of message shown to the user.
 */
namespace DVR.Basics
{
    public enum ErrorTypes
    {
        Error
    }
}
