/*
 * An internal class declared as an ISSO, with no members of its own.
 */
using xBasic.Common;
using xBasic.Interface;

namespace xLogic.SSO
{

    internal class DolatSSO: ISSO
    {
    }
}
