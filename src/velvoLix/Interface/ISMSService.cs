/*
 * Contract to send an xSMS and check its status, both returning xResult.
 */
using xBasic.Common;
using velvoLix.Model.Common;

namespace velvoLix.Interface
{
    public interface ISMSService
    {
        xResult Send(xSMS SMS);
        xResult Status(xSMS sMS);
    }
}
