/*
 * Records wallet withdrawals and deposits as xWalletTransaction rows that are already in the
 * Success state. The balance change itself is left to the insert hook of
 * xWalletTransactionService, which updates the wallet back through this service. Both wallet
 * update hooks only report success, so that nested update adds no further work.
 */
using xBasic.Common;
using velvoLix.Basic;
using velvoLix.Model.Finance;
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore;
using Hangfire.Storage;

namespace velvoLix.Service.Finance
{
    public class xWalletService : xModelManager<xWallet>
    {
        public xWalletService(xContext _context) : base(_context)
        {
        }
 
        /// <summary>
        /// Amount is stored as both the affective and the original amount. Because State is
        /// Success, the transaction insert hook changes ActiveBalance by Amount times the integer
        /// value of TransactionType.Withdrawal.
        /// </summary>
        public xResult Withdrawal(Guid walletId, double Amount, bool IsSaveChange = true)
        {
            var newWaletTransition = new xWalletTransaction
            {
                xWalletId = walletId,
                AffectiveAmount = Amount,
                OrginalAmount = Amount,
                State = TransactionState.Success,
                TransactionType = TransactionType.Withdrawal,
                Date = DateTime.UtcNow,
                StateTitle = "برداشت شده",
            };
            return new xWalletTransactionService(context).Insert(newWaletTransition, IsSaveChange);
        }

        /// <summary>
        /// This mirrors Withdrawal: only TransactionType and StateTitle differ, so the balance
        /// change uses the integer value of TransactionType.Deposit instead.
        /// </summary>
        public xResult Deposit(Guid walletId, double Amount, bool IsSaveChange = true)
        {
            var newWaletTransition = new xWalletTransaction
            {
                xWalletId = walletId,
                AffectiveAmount = Amount,
                OrginalAmount = Amount,
                State = TransactionState.Success,
                TransactionType = TransactionType.Deposit,
                Date = DateTime.UtcNow,
                StateTitle = "واریز شده"
            };
            return new xWalletTransactionService(context).Insert(newWaletTransition, IsSaveChange);

        }

        /// <summary>
        /// This reports success without any checks or side effects, so the wallet update issued
        /// from a transaction insert or update succeeds here unless the base class fails it.
        /// </summary>
        protected override xResult OnUpdate(xWallet t, IDbContextTransaction transaction)
        {
            return new xResult(xResultDefaults.Succed);
        }

        protected async override Task<xResult> OnUpdateAsync(xWallet t, IDbContextTransaction transaction)
        {
            return new xResult(xResultDefaults.Succed);
        }
    }
}
