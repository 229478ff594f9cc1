/*
 * Transport stream packet lengths in bytes: 188 for TS and 192 for M2TS.
 */
namespace TORBENIX.Projects
{
    public enum PacketSize : int
    {
        TS   = 188,
        M2TS = 192
    }
}
