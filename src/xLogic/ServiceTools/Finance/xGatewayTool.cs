/*
 * Extension method that turns a gateway type into a new payment gateway object built from the
 * given context and HTTP context, picking the gateway class by a switch on the type.
 */
using xBasic.Interface;
using velvoLix.Basic;
using velvoLix.Model.Finance;
using xLogic.Payment;
using Microsoft.AspNetCore.Http;

namespace xLogic.ServiceTools.Finance
{
    public static class xGatewayTool
    {
        public static IPaymentGateway GetPaymentGateway(this GatewayType gatewayType, xContext context, HttpContext httpContext)
        {
            switch (gatewayType)
            {
                case GatewayType.zarinpal:                    
                    return new ZarinPallPaymentGateway(context,httpContext);
                case GatewayType.sep:                    
                    return new SepPaymentGateway(context,httpContext);
                default:
                    // Any gateway type other than the two handled gives null, so callers must
                    // check the result before use.
                    return null;
            }
        }
    }
}
