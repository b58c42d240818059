/*
 * Identifies the adapter kind; UNKNOWN (0) also stands for the disconnected state reported by
 * CMODType.
 */
namespace TelneVo.Cmod
{
    public enum CMOD
    {
        UNKNOWN = 0,
        FTDIMPSSE,
    }
}
