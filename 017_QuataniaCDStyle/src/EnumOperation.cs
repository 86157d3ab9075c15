/*
 * Bit-valued operation codes (1, 2, 4), each a distinct power of two.
 */
namespace Quatania.CDStyle
{
    public enum EnumOperation
    {
        LogicAnd = 1,
        LowerLimit = 2,
        UpperLimit = 4,
    }

}
