/*
 * Enum whose members are listed out of numeric order; the values run from -1 to 3.
 */
namespace Interop.DaltaTra
{
    public enum enumRequestType
    {
        eREQUESTTYPE_COUNT = 3,
        eREQUESTTYPE_PLUGIN = 2,
        eREQUESTTYPE_SERVICE = 0,
        eREQUESTTYPE_UNKOWN = -1,
        eREQUESTTYPE_UPGRADE = 1
    }
}
