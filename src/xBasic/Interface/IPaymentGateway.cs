/*
 * Contract for getting a token for a wallet transaction, and for verifying.
 */
using xBasic.Common;
using velvoLix.Model.Finance;

namespace xBasic.Interface;

public interface IPaymentGateway
{
    xResult GetToken(xWalletTransaction transaction);
    xResult Verify();
}
