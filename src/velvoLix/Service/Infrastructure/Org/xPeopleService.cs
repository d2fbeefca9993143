/*
 * Manages person records (xPeople) through the xModelManager hooks. Insert and update first
 * require Mobile, Email, Username and NationalId, each only when non-empty, not to be held by any
 * other person. Insert then creates a personal xCover and a default zero-balance xWallet for the
 * person and passes the person to xValuesTools.SaveEncryptedData, all on the caller's transaction.
 * Before an update, xValuesTools.CheckValidate and SaveEncryptedData run, while the update hook
 * itself only repeats the uniqueness checks. Delete is refused while the person has an active
 * organizational cover, a non-system variable or a login; otherwise it removes the person's
 * variables and group memberships.
 */
using xBasic.Common;
using System.Net;
using velvoLix.Basic;
using velvoLix.Model.Infrastructure.Org;
using Microsoft.EntityFrameworkCore.Storage;
using velvoLix.Service.Cartable;
using velvoLix.Model.Cartable;
using velvoLix.Model.Finance;
using velvoLix.Service.Finance;
using velvoLix.Service.Common;
using System.Linq.Expressions;
using System;
using Microsoft.IdentityModel.Tokens;
using velvoLix.Service.Infrastructure.Group;
using velvoLix.Model.Security;
using velvoLix.Service.Security;
using velvoLix.Model.Module.Basic;
using velvoLix.Service.Module.Basic;
namespace velvoLix.Service.Infrastructure.Org
{
    /// <summary>
    /// Each sync hook has an async twin with the same steps in the same order, so a rule added to
    /// one path is absent from the other until it is copied across.
    /// </summary>
    public class xPeopleService : xModelManager<xPeople>
    {
        public xPeopleService(xContext _context)
            : base(_context)
        {
        }
        /// <summary>
        /// Uniqueness checks run in a fixed order (mobile, email, username, national id), and the
        /// first clash wins: a person whose mobile and email both clash gets only the mobile
        /// message. Null or empty values skip their check, so any number of people may leave a
        /// field blank.
        /// </summary>
        protected override xResult OnInsert(xPeople t, IDbContextTransaction transaction)
        {
            if (!t.Mobile.IsNullOrEmpty())
            {
                // The condition x.Id != t.Id leaves out the record itself, so a person is never
                // counted as their own duplicate. Each check builds a new xPeopleService on the
                // same context.
                if (new xPeopleService(this.context).Any(x => x.Mobile == t.Mobile && x.Id != t.Id))
                {
                    return new xResult(false, HttpStatusCode.InternalServerError, "شماره موبایل تکراری می\u200Cباشد.");
                }
            }
            if (!t.Email.IsNullOrEmpty())
            {
                if (new xPeopleService(this.context).Any(x => x.Email == t.Email && x.Id != t.Id))
                {
                    return new xResult(false, HttpStatusCode.InternalServerError, "ایمیل تکراری می باشد.");
                }
            }
            if (!t.Username.IsNullOrEmpty())
            {
                if (new xPeopleService(this.context).Any(x => x.Username == t.Username && x.Id != t.Id))
                {
                    return new xResult(false, HttpStatusCode.InternalServerError, "نام کاربری تکراری می باشد.");
                }
            }
            if (!t.NationalId.IsNullOrEmpty())
            {
                if (new xPeopleService(this.context).Any(x => x.NationalId == t.NationalId && x.Id != t.Id))
                {
                    return new xResult(false, HttpStatusCode.InternalServerError, "شماره ملی تکراری می باشد.");
                }
            }

            // Exceptions from the dependent inserts or the save become a 500 result carrying the
            // exception message instead of propagating to the caller.
            try
            {
                xResult result;
                // The cover is linked by t.Id as it stands when the hook runs and is inserted on
                // the same transaction as the person. It starts at the current UTC time and is
                // enabled.
                result = new xCoverService(this.context).Insert(new xCover()
                {
                    Type = xCoverType.Personnal,
                    xPeopleId = t.Id,
                    StartOn = DateTime.UtcNow,
                    isEnable = true
                }, false, transaction);
                if (!result.IsSucced)
                {
                    return result;
                }

                // Every new person gets exactly one wallet here, marked default and enabled, with
                // active and blocked balances both 0 and a fixed title.
                result = new xWalletService(this.context).Insert(new xWallet()
                {
                    ActiveBalance = 0,
                    BlockedBalance = 0,
                    IsDefault = true,
                    IsEnable = true,
                    Title = "کیف پول",
                    xPeopleId = t.Id,
                }, false, transaction);
                if (!result.IsSucced)
                {
                    return result;
                }

                // This runs last, after the cover and wallet inserts have succeeded. If it fails,
                // its result is returned, but this method does not remove the rows already
                // inserted.
                result = xValuesTools.SaveEncryptedData(t, this.context, false, transaction);
                if (!result.IsSucced)
                {
                    return result;
                }

                return new xResult(xResultDefaults.Succed);
            }
            catch (Exception ex)
            {
                return new xResult(false, HttpStatusCode.InternalServerError, ex.Message);
            }
        }
        /// <summary>
        /// CheckValidate runs before SaveEncryptedData, so data that fails validation never reaches
        /// the save. The uniqueness rules are kept separately in OnUpdate.
        /// </summary>
        protected override xResult OnBeforeUpdate(xPeople t, IDbContextTransaction transaction)
        {

            xResult result = xValuesTools.CheckValidate(t, this.context, false);
            if (!result.IsSucced)
            {
                return result;
            }

            result = xValuesTools.SaveEncryptedData(t, this.context, false, transaction);
            if (!result.IsSucced)
            {
                return result;
            }
            return new xResult(xResultDefaults.Succed);
        }

        /// <summary>
        /// Calls the same synchronous tools as OnBeforeUpdate; nothing here is awaited.
        /// </summary>
        protected override async System.Threading.Tasks.Task<xResult> OnBeforeUpdateAsync(xPeople t, IDbContextTransaction transaction)
        {
            xResult result = xValuesTools.CheckValidate(t, this.context, false);
            if (!result.IsSucced)
            {
                return result;
            }

            result = xValuesTools.SaveEncryptedData(t, this.context, false, transaction);
            if (!result.IsSucced)
            {
                return result;
            }
            return new xResult(xResultDefaults.Succed);
        }


        /// <summary>
        /// Async twin of OnInsert: the same four uniqueness checks run through AnyAsync, then the
        /// cover and wallet are added through InsertAsync. SaveEncryptedData is still called
        /// synchronously.
        /// </summary>
        protected override async System.Threading.Tasks.Task<xResult> OnInsertAsync(xPeople t, IDbContextTransaction transaction)
        {
            if (!t.Mobile.IsNullOrEmpty())
            {
                if (await new xPeopleService(this.context).AnyAsync(x => x.Mobile == t.Mobile && x.Id != t.Id))
                {
                    return new xResult(false, HttpStatusCode.InternalServerError, "شماره موبایل تکراری می\u200Cباشد.");
                }
            }
            if (!t.Email.IsNullOrEmpty())
            {
                if (await new xPeopleService(this.context).AnyAsync(x => x.Email == t.Email && x.Id != t.Id))
                {
                    return new xResult(false, HttpStatusCode.InternalServerError, "ایمیل تکراری می باشد.");
                }
            }
            if (!t.Username.IsNullOrEmpty())
            {
                if (await new xPeopleService(this.context).AnyAsync(x => x.Username == t.Username && x.Id != t.Id))
                {
                    return new xResult(false, HttpStatusCode.InternalServerError, "نام کاربری تکراری می باشد.");
                }
            }
            if (!t.NationalId.IsNullOrEmpty())
            {
                if (await new xPeopleService(this.context).AnyAsync(x => x.NationalId == t.NationalId && x.Id != t.Id))
                {
                    return new xResult(false, HttpStatusCode.InternalServerError, "شماره ملی تکراری می باشد.");
                }
            }

            try
            {
                xResult result;
                result = await new xCoverService(this.context).InsertAsync(new xCover()
                {
                    Type = xCoverType.Personnal,
                    xPeopleId = t.Id,
                    StartOn = DateTime.UtcNow,
                    isEnable = true
                }, false, transaction);
                if (!result.IsSucced)
                {
                    return result;
                }

                result = await new xWalletService(this.context).InsertAsync(new xWallet()
                {
                    ActiveBalance = 0,
                    BlockedBalance = 0,
                    IsDefault = true,
                    IsEnable = true,
                    Title = "کیف پول",
                    xPeopleId = t.Id,
                }, false, transaction);
                if (!result.IsSucced)
                {
                    return result;
                }

                result = xValuesTools.SaveEncryptedData(t, this.context, false, transaction);
                if (!result.IsSucced)
                {
                    return result;
                }

                return new xResult(xResultDefaults.Succed);
            }
            catch (Exception ex)
            {
                return new xResult(false, HttpStatusCode.InternalServerError, ex.Message);
            }
        }

        /// <summary>
        /// Only the uniqueness checks run here. Because the person's own row is skipped, keeping an
        /// unchanged mobile or email passes, while taking one already held by another person fails.
        /// </summary>
        protected override xResult OnUpdate(xPeople t, IDbContextTransaction transaction)
        {
            if (!t.Mobile.IsNullOrEmpty())
            {
                if (new xPeopleService(this.context).Any(x => x.Mobile == t.Mobile && x.Id != t.Id))
                {
                    return new xResult(false, HttpStatusCode.InternalServerError, "شماره موبایل تکراری می باشد.");
                }
            }
            if (!t.Email.IsNullOrEmpty())
            {
                if (new xPeopleService(this.context).Any(x => x.Email == t.Email && x.Id != t.Id))
                {
                    return new xResult(false, HttpStatusCode.InternalServerError, "ایمیل تکراری می باشد.");
                }
            }
            if (!t.Username.IsNullOrEmpty())
            {
                if (new xPeopleService(this.context).Any(x => x.Username == t.Username && x.Id != t.Id))
                {
                    return new xResult(false, HttpStatusCode.InternalServerError, "نام کاربری تکراری می باشد.");
                }
            }
            if (!t.NationalId.IsNullOrEmpty())
            {
                if (new xPeopleService(this.context).Any(x => x.NationalId == t.NationalId && x.Id != t.Id))
                {
                    return new xResult(false, HttpStatusCode.InternalServerError, "شماره ملی تکراری می باشد.");
                }
            }

            return new xResult(xResultDefaults.Succed);
        }




        /// <summary>
        /// Async twin of OnUpdate, with the same order of checks and the same messages.
        /// </summary>
        protected override async System.Threading.Tasks.Task<xResult> OnUpdateAsync(xPeople t, IDbContextTransaction transaction)
        {

            if (!t.Mobile.IsNullOrEmpty())
            {
                if (await new xPeopleService(this.context).AnyAsync(x => x.Mobile == t.Mobile && x.Id != t.Id))
                {
                    return new xResult(false, HttpStatusCode.InternalServerError, "شماره موبایل تکراری می باشد.");
                }
            }
            if (!t.Email.IsNullOrEmpty())
            {
                if (await new xPeopleService(this.context).AnyAsync(x => x.Email == t.Email && x.Id != t.Id))
                {
                    return new xResult(false, HttpStatusCode.InternalServerError, "ایمیل تکراری می باشد.");
                }
            }
            if (!t.Username.IsNullOrEmpty())
            {
                if (await new xPeopleService(this.context).AnyAsync(x => x.Username == t.Username && x.Id != t.Id))
                {
                    return new xResult(false, HttpStatusCode.InternalServerError, "نام کاربری تکراری می باشد.");
                }
            }
            if (!t.NationalId.IsNullOrEmpty())
            {
                if (await new xPeopleService(this.context).AnyAsync(x => x.NationalId == t.NationalId && x.Id != t.Id))
                {
                    return new xResult(false, HttpStatusCode.InternalServerError, "شماره ملی تکراری می باشد.");
                }
            }
            return new xResult(xResultDefaults.Succed);
        }

        /// <summary>
        /// Three guards run before anything is removed, and each gives a 500 result when it
        /// matches. They catch an Organizational cover whose xOrgPost is not marked removed, any
        /// variable whose type is not System, or any xLogin row for the person. Personal covers and
        /// covers on removed posts do not block deletion.
        /// </summary>
        protected override xResult OnDelete(xPeople t, IDbContextTransaction transaction)
        {
            if (new xCoverService(this.context).Any(c => !c.xOrgPost.IsRemoved && c.Type == xCoverType.Organizational && c.xPeopleId == t.Id))
            {
                return new xResult(false, HttpStatusCode.InternalServerError, "شخص " + t.FullName + " دارای جایگاه سازمانی است.");
            }
            if (new xVariableService(this.context).Any(c => c.xPeopleId == t.Id && c.Type != xVariableType.System))
            {
                return new xResult(false, HttpStatusCode.InternalServerError, "شخص " + t.FullName + " دارای متغیر است.");
            }
            if (new xLoginService(this.context).Any(c => c.xPeopleId == t.Id))
            {
                return new xResult(false, HttpStatusCode.InternalServerError, "دارای لاگین است.");
            }

            // Holds the latest delete outcome, so a failing one can be returned as-is.
            xResult removeResult = null;

            try
            {



                // The guard above rejects non-system variables, so the rows found here are System
                // ones. Each is deleted in turn on the caller's transaction, and the first failure
                // is returned.
                var xVariables = new xVariableService(this.context).Where(c => c.xPeopleId == t.Id).ToList();
                var xVariableService = new xVariableService(this.context);
                foreach (var item in xVariables)
                {
                    removeResult = xVariableService.Delete(item, false, transaction);
                    if (!removeResult.IsSucced)
                    {
                        return removeResult;
                    }
                }


                // Memberships are matched by comparing xInGroup.xId with the person's Id.
                // xGroupService.getAllxOrgPostGroup compares the same column with org post ids.
                // Removal stops at the first failing delete, and earlier deletions in this loop
                // stay as they are.
                var InGroup = new xInGroupService(this.context).Where(c => c.xId == t.Id).ToList();
                var xInGroupService = new xInGroupService(this.context);
                foreach (var item in InGroup)
                {
                    removeResult = xInGroupService.Delete(item, false, transaction);
                    if (!removeResult.IsSucced)
                    {
                        return removeResult;
                    }
                }


                return new xResult(xResultDefaults.Succed);
            }
            catch (Exception ex)
            {
                // Any exception during the removals becomes a 500 result carrying the exception
                // message.
                return new xResult(false, HttpStatusCode.InternalServerError, ex.Message);
            }



        }

        /// <summary>
        /// Async twin of OnDelete: the same guards run through AnyAsync, then the same removals run
        /// through ToListAsync and DeleteAsync, with one awaited delete at a time.
        /// </summary>
        protected override async System.Threading.Tasks.Task<xResult> OnDeleteAsync(xPeople t, IDbContextTransaction transaction)
        {
            if (await new xCoverService(this.context).AnyAsync(c => !c.xOrgPost.IsRemoved && c.Type == xCoverType.Organizational && c.xPeopleId == t.Id))
            {
                return new xResult(false, HttpStatusCode.InternalServerError, "شخص " + t.FullName + " دارای جایگاه سازمانی است.");
            }
            if (await new xVariableService(this.context).AnyAsync(c => c.xPeopleId == t.Id && c.Type != xVariableType.System))
            {
                return new xResult(false, HttpStatusCode.InternalServerError, "شخص " + t.FullName + " دارای متغیر است.");
            }
            if (await new xLoginService(this.context).AnyAsync(c => c.xPeopleId == t.Id))
            {
                return new xResult(false, HttpStatusCode.InternalServerError, "دارای لاگین است.");
            }

            xResult removeResult = null;

            try
            {

                var xVariables = await new xVariableService(this.context).Where(c => c.xPeopleId == t.Id).ToListAsync();
                var xVariableService = new xVariableService(this.context);
                foreach (var item in xVariables)
                {
                    removeResult = await xVariableService.DeleteAsync(item, false, transaction);
                    if (!removeResult.IsSucced)
                    {
                        return removeResult;
                    }
                }


                var InGroup = await new xInGroupService(this.context).Where(c => c.xId == t.Id).ToListAsync();
                var xInGroupService = new xInGroupService(this.context);
                foreach (var item in InGroup)
                {
                    removeResult = await xInGroupService.DeleteAsync(item, false, transaction);
                    if (!removeResult.IsSucced)
                    {
                        return removeResult;
                    }
                }


                return new xResult(xResultDefaults.Succed);
            }
            catch (Exception ex)
            {
                return new xResult(false, HttpStatusCode.InternalServerError, ex.Message);
            }



        }



    }
}
