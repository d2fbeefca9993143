/*
 * Keeps each wallet's ActiveBalance in step with its transactions. Inserting a Success
 * transaction, or updating a row into Success, adds AffectiveAmount times the integer value of
 * TransactionType to the wallet, updating it inside the caller's transaction. Before each update,
 * the stored state is read into a field so the update hook can tell whether the row was already
 * counted. Both delete hooks always return a failed result with status 500.
 */
using xBasic.Common;
using velvoLix.Basic;
using velvoLix.Model.Finance;
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations;
using System.Transactions;
using System.Net;
using Serilog.Events;
using Hangfire.Storage;

namespace velvoLix.Service.Finance
{
    public class xWalletTransactionService : xModelManager<xWalletTransaction>
    {
        public xWalletTransactionService(xContext _context) : base(_context)
        {
        }

        protected override xResult OnInsert(xWalletTransaction t, IDbContextTransaction transaction)
        {
            xResult result = new xResult(xResultDefaults.Succed); 
            // Rows inserted in any other state leave the balance untouched. Their change is
            // applied later, when an update moves them to Success.
            if (t.State == TransactionState.Success)
            {
                var wallet = new xWalletService(context).GetById(t.xWalletId);
                // Worked example: with a type whose integer value is 1 and an AffectiveAmount of
                // 50, a balance of 200 becomes 250. A negative type value would subtract instead.
                wallet.ActiveBalance += (int)t.TransactionType * t.AffectiveAmount;
                // The wallet update receives the caller's transaction and false, so the balance
                // change runs within the same transaction as the transaction row.
                result = new xWalletService(context).Update(wallet, false, transaction);
            }
            return result;
        }

        protected async override Task<xResult> OnInsertAsync(xWalletTransaction t, IDbContextTransaction transaction)
        {
            xResult result = new xResult(xResultDefaults.Succed);
            if (t.State == TransactionState.Success)
            {
                // This is the async mirror of OnInsert: it applies the same rule and the same
                // balance formula, awaiting the wallet read and update.
                var wallet = await new xWalletService(context).GetByIdAsync(t.xWalletId);
                wallet.ActiveBalance += (int)t.TransactionType * t.AffectiveAmount;
                result = await new xWalletService(context).UpdateAsync(wallet, false, transaction);
            }
            return result;
        }

        /// <summary>
        /// State of the stored row before the update, read while it is still unchanged.
        /// </summary>
        private TransactionState? oldState;

        /// <summary>
        /// This must run before OnUpdate on the same instance, because OnUpdate compares against
        /// the field set here. If no stored row is found, the field is null, which counts as not
        /// yet Success.
        /// </summary>
        protected override xResult OnBeforeUpdate(xWalletTransaction t, IDbContextTransaction transaction)
        {
            oldState = new xWalletTransactionService(context).GetById(t.Id)?.State;
            return new xResult(xResultDefaults.Succed);
        }

        protected async override Task<xResult> OnBeforeUpdateAsync(xWalletTransaction t, IDbContextTransaction transaction)
        {
            oldState = (await new xWalletTransactionService(context).GetByIdAsync(t.Id))?.State;
            return new xResult(xResultDefaults.Succed);
        }

        /// <summary>
        /// When the saved state becomes Success, the same balance adjustment as on insert runs; a
        /// row that was already Success is not counted again.
        /// </summary>
        protected override xResult OnUpdate(xWalletTransaction t, IDbContextTransaction transaction)
        {
            xResult result = new xResult(xResultDefaults.Succed);
            // A stored state of null or non-Success that is saved as Success applies the change
            // once, and saving a Success row again applies nothing. Moving away from Success makes
            // no balance change in this hook.
            if (t.State == TransactionState.Success && oldState != TransactionState.Success)
            {
                var wallet = new xWalletService(context).GetById(t.xWalletId);
                wallet.ActiveBalance += (int)t.TransactionType * t.AffectiveAmount;
                result = new xWalletService(context).Update(wallet, false, transaction);
            }
            return result;
        }

        protected async override Task<xResult> OnUpdateAsync(xWalletTransaction t, IDbContextTransaction transaction)
        {
            xResult result = new xResult(xResultDefaults.Succed);
            // This is the async mirror of OnUpdate, relying on oldState set by OnBeforeUpdateAsync
            // on this same instance.
            if (t.State == TransactionState.Success && oldState != TransactionState.Success)
            {
                var wallet = await new xWalletService(context).GetByIdAsync(t.xWalletId);
                wallet.ActiveBalance += (int)t.TransactionType * t.AffectiveAmount;
                result = await new xWalletService(context).UpdateAsync(wallet, false, transaction);
            }
            return result;
        }

        /// <summary>
        /// Delete always fails with status 500 and a fixed message, so no balance adjustment for
        /// removal exists in this service.
        /// </summary>
        protected override xResult OnDelete(xWalletTransaction t, IDbContextTransaction transaction)
        {
            return new xResult(false,HttpStatusCode.InternalServerError,"نمیتوان تراکنش را حذف کرد");
        }

        protected async override Task<xResult> OnDeleteAsync(xWalletTransaction t, IDbContextTransaction transaction)
        {
            return new xResult(false, HttpStatusCode.InternalServerError, "نمیتوان تراکنش را حذف کرد");
        }
    }
}
