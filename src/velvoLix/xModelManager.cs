/*
 * Provides a generic data-access service for entity types derived from xModel, working over an EF
 * Core context. Every write runs inside a database transaction: the caller's, else the context's
 * current one, else a new one. Each write then runs an overridable before-hook where one exists,
 * saves, runs an overridable after-hook, and commits only when isSaveChange is true. A hook
 * failure or exception rolls back and comes back as an xResult rather than being thrown. The
 * builder methods (Where, OrderBy, Top, Skip, Include and so on) replace the shared Table query in
 * place and return this, so their effect carries into every later read until ResetTable is called.
 * Reads that catch errors log them through xLoger and rethrow.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;
using Serilog.Events;
using System.Linq.Expressions;
using System.Net;
using xBasic.Common;
using velvoLix.Interface;
using velvoLix.Model.Basic;
using velvoLix.Model.Security;

namespace velvoLix
{
    /// <summary>
    /// Subclasses customise writes by overriding the On... hooks. T must derive from xModel, which
    /// supplies the Id, CreatedOn, UpdatedOn, IsRemoved and RemovedOn members that the writes set
    /// and match on.
    /// </summary>
    public class xModelManager<T> : IModelService<T> where T : xModel
    {
        /// <summary>
        /// Shared by every operation, so its change tracker and current transaction carry state
        /// from one call to the next. An EF Core context does not support concurrent operations, so
        /// calls on one manager instance must not overlap.
        /// </summary>
        protected readonly velvoLix.Basic.xContext context;

        /// <summary>
        /// The query that every read runs against. It starts as an untracked query over the whole
        /// set, and builder methods narrow it in place. It is not reset after a read, so a Where
        /// applied for one call still filters the next, including the GetById lookups that
        /// DeleteById relies on.
        /// </summary>
        protected IQueryable<T> Table;

        /// <summary>
        /// Fetches the set from the context on each access instead of holding a reference to it.
        /// </summary>
        private DbSet<T> DbSet
        {
            get
            {
                return context.Set<T>();
            }
        }

        public xModelManager(velvoLix.Basic.xContext _context)
        {
            this.context = _context;
            // Gives Table its starting no-tracking query, so reads work before any builder method
            // is called.
            this.ResetTable();
        }

        /// <summary>
        /// Every call logs with log type Data and with T as the entity type, passing along the
        /// optional entity id and description.
        /// </summary>
        private void SaveTrackData(LogEventLevel level, xResultType result, string message, string? description = null, Guid? entityId = null, object? Extra = null)
        {
            xLoger.Log(level, xLogType.Data, result, message, typeof(T), entityId, description);
        }

        /// <summary>
        /// Stamps CreatedOn in UTC, runs OnBeforeInsert, adds and saves the entity, then runs
        /// OnInsert, all inside one transaction. SaveChanges writes the row inside that
        /// transaction, so OnInsert runs with the row already written, and a later rollback still
        /// removes it. Errors come back as an xResult carrying status 500 and the exception
        /// message.
        /// </summary>
        public xResult Insert(T t, bool isSaveChange = true, IDbContextTransaction? transaction = null, LogEventLevel eventLevel = LogEventLevel.Verbose)
        {
            // Reusing the context's current transaction matters here, because EF Core refuses to
            // begin a second transaction on a context that already has one open.
            transaction ??= context.Database.CurrentTransaction ?? context.Database.BeginTransaction();

            // A transaction whose underlying DbTransaction no longer has a connection cannot be
            // used, so it is disposed and a new one is begun before any work starts.
            if (transaction.GetDbTransaction().Connection == null)
            {
                transaction.Dispose();
                transaction = context.Database.BeginTransaction();
            }

            try
            {
                // Set before the hook runs, so OnBeforeInsert and the saved row see the same
                // timestamp.
                t.CreatedOn = DateTime.UtcNow;

                // A failed result from the hook stops the insert before the entity is added to the
                // context, so nothing is tracked or written.
                var OnBeforeInserResult = this.OnBeforeInsert(t, transaction);

                if (!OnBeforeInserResult.IsSucced)
                {
                    // Rollback is attempted only while the transaction still has a connection, so
                    // a transaction that can no longer be used is not rolled back again.
                    if (transaction.GetDbTransaction().Connection != null)
                    {
                        transaction.Rollback();
                    }
                    this.SaveTrackData(LogEventLevel.Error, xResultType.Invalid, "Insert operation failed for {Entity}", OnBeforeInserResult.Description);

                    // The hook's own result is returned unchanged, so its status and description
                    // reach the caller.
                    return OnBeforeInserResult;
                }

                this.DbSet.Add(t);

                // Flushes the insert inside the open transaction. The row becomes permanent only
                // at Commit.
                context.SaveChanges();

                var OnInsertResult = this.OnInsert(t, transaction);

                if (!OnInsertResult.IsSucced)
                {
                    if (transaction.GetDbTransaction().Connection != null)
                    {
                        transaction.Rollback();
                    }
                    // After the rollback the entity is still tracked as saved. Detaching it keeps
                    // a later SaveChanges on this context from acting on a row that is no longer
                    // in the database.
                    this.Detach(t);
                    this.SaveTrackData(LogEventLevel.Error, xResultType.Failed, "Insert operation failed for {Entity}", OnInsertResult.Description);
                    return OnInsertResult;
                }
                // When isSaveChange is false the transaction is left open, and the caller must
                // commit or roll it back. Until then the insert is not permanent, which lets
                // several writes share one unit of work.
                if (isSaveChange)
                {
                    transaction.Commit();
                }

                // Success is logged at the level the caller chose, Verbose by default.
                this.SaveTrackData(eventLevel, xResultType.Success, "Insert operation succeeded for {Entity} (ID: {EntityId})", entityId: t.Id);

                return new xResult(xResultDefaults.Succed);
            }
            catch (Exception ex)
            {
                // The exception can come from a hook or from SaveChanges. The connection check
                // keeps a rollback on an unusable transaction from throwing again inside the
                // handler.
                if (transaction.GetDbTransaction().Connection != null)
                {
                    transaction.Rollback();
                }
                this.Detach(t);
                xLoger.Log(LogEventLevel.Error, xLogType.Data, xResultType.Exception, "Insert operation failed for {Entity}", typeof(T), exception: ex);

                // The exception itself is only logged and is not rethrown; the caller sees status
                // 500 and its message.
                return new xResult(false, HttpStatusCode.InternalServerError, ex.Message);
            }
        }

        /// <summary>
        /// Follows the same flow as Insert, with the hooks, save, commit and rollback all awaited.
        /// This path calls OnBeforeInsertAsync and OnInsertAsync, not the synchronous hooks, so
        /// subclasses must override the async pair for it.
        /// </summary>
        public async Task<xResult> InsertAsync(T t, bool isSaveChange = true, IDbContextTransaction? transaction = null, LogEventLevel eventLevel = LogEventLevel.Verbose)
        {
            transaction ??= context.Database.CurrentTransaction ?? await context.Database.BeginTransactionAsync();

            if (transaction.GetDbTransaction().Connection == null)
            {
                transaction.Dispose();
                transaction = context.Database.BeginTransaction();
            }

            try
            {
                t.CreatedOn = DateTime.UtcNow;

                var OnBeforeInserResult = await this.OnBeforeInsertAsync(t, transaction);

                if (!OnBeforeInserResult.IsSucced)
                {
                    if (transaction.GetDbTransaction().Connection != null)
                    {
                        await transaction.RollbackAsync();
                    }
                    this.SaveTrackData(LogEventLevel.Error, xResultType.Invalid, "Insert operation failed for {Entity}", OnBeforeInserResult.Description);

                    return OnBeforeInserResult;
                }

                // AddAsync only starts tracking the entity; the row is written by SaveChangesAsync
                // below.
                await this.DbSet.AddAsync(t);

                await context.SaveChangesAsync();

                var OnInsertResult = await this.OnInsertAsync(t, transaction);

                if (!OnInsertResult.IsSucced)
                {
                    if (transaction.GetDbTransaction().Connection != null)
                    {
                        await transaction.RollbackAsync();
                    }
                    this.Detach(t);
                    this.SaveTrackData(LogEventLevel.Error, xResultType.Failed, "Insert operation failed for {Entity}", OnInsertResult.Description);

                    return OnInsertResult;
                }
                if (isSaveChange)
                {
                    await transaction.CommitAsync();
                }


                this.SaveTrackData(eventLevel, xResultType.Success, "Insert operation succeeded for {Entity} (ID: {EntityId})", entityId: t.Id);

                return new xResult(xResultDefaults.Succed);
            }
            catch (Exception ex)
            {
                if (transaction.GetDbTransaction().Connection != null)
                {
                    await transaction.RollbackAsync();

                }
                this.Detach(t);
                xLoger.Log(LogEventLevel.Error, xLogType.Data, xResultType.Exception, "Insert operation failed for {Entity}", typeof(T), exception: ex);
                return new xResult(false, HttpStatusCode.InternalServerError, ex.Message);
            }
        }

        /// <summary>
        /// The default hook accepts every entity. An override can validate or adjust t before it is
        /// added, and returns a failed xResult to cancel the insert. The transaction is passed in
        /// so related work can commit or roll back together with the insert.
        /// </summary>
        protected virtual xResult OnBeforeInsert(T t, IDbContextTransaction transaction)
        {
            return new xResult(xResultDefaults.Succed);
        }

        /// <summary>
        /// Async counterpart used by InsertAsync. The default completes at once with success.
        /// </summary>
        protected virtual Task<xResult> OnBeforeInsertAsync(T t, IDbContextTransaction transaction)
        {
            return Task.FromResult(new xResult(xResultDefaults.Succed));
        }

        /// <summary>
        /// Runs after the row is saved but before the commit, so returning a failure here undoes
        /// the insert through the rollback.
        /// </summary>
        protected virtual xResult OnInsert(T t, IDbContextTransaction transaction)
        {
            return new xResult(xResultDefaults.Succed);
        }

        /// <summary>
        /// Async counterpart used by InsertAsync after the save. The default completes at once with
        /// success.
        /// </summary>
        protected virtual Task<xResult> OnInsertAsync(T t, IDbContextTransaction transaction)
        {
            return Task.FromResult(new xResult(xResultDefaults.Succed));
        }

        /// <summary>
        /// Stamps UpdatedOn, runs OnBeforeUpdate, and copies t's values onto a tracked entity with
        /// the same Id. It then saves and runs OnUpdate, with the same transaction and commit rules
        /// as Insert. t itself is never attached; only its values are copied.
        /// </summary>
        public xResult Update(T t, bool isSaveChange = true, IDbContextTransaction? transaction = null, LogEventLevel eventLevel = LogEventLevel.Verbose)
        {
            transaction ??= context.Database.CurrentTransaction ?? context.Database.BeginTransaction();

            if (transaction.GetDbTransaction().Connection == null)
            {
                transaction.Dispose();
                transaction = context.Database.BeginTransaction();
            }

            try
            {
                t.UpdatedOn = DateTime.UtcNow;

                var OnBeforeUpdateResult = this.OnBeforeUpdate(t, transaction);

                if (!OnBeforeUpdateResult.IsSucced)
                {
                    if (transaction.GetDbTransaction().Connection != null)
                    {
                        transaction.Rollback();
                    }
                    // The message is built with interpolation. The doubled braces leave {EntityId}
                    // as a placeholder for the logger to fill from entityId.
                    this.SaveTrackData(LogEventLevel.Error, xResultType.Invalid, $"Update operation failed for {typeof(T).Name} (ID: {{EntityId}})", OnBeforeUpdateResult.Description, entityId: t.Id);

                    return OnBeforeUpdateResult;
                }

                // Searches only the change tracker's local cache, not the database, for an entity
                // with t's Id. Attaching t while another instance with the same key is tracked
                // would throw, so in that case the values go onto the tracked instance instead.
                var local = this.context.Set<T>().Local.FirstOrDefault(e => e.Id == t.Id);

                if (local != null)
                {
                    // Update existing tracked entity
                    this.context.Entry(local).CurrentValues.SetValues(t);
                }
                else
                {
                    // Attach new entity if not tracked
                    var existingEntity = Activator.CreateInstance<T>();
                    // A blank instance carrying only the key is attached, so EF Core tracks it
                    // without reading the row first. Activator needs T to have a public
                    // parameterless constructor; if it lacks one, the exception reaches the
                    // handler below and becomes a 500 result.
                    existingEntity.Id = t.Id;
                    this.context.Attach(existingEntity);  // Mark as tracked
                    // Copies every scalar property of t onto the attached instance, so it holds
                    // the complete new state.
                    this.context.Entry(existingEntity).CurrentValues.SetValues(t);
                    // Marking the entity Modified makes SaveChanges write every column from the
                    // copied values, not only those that differ from the blank instance. A
                    // property that t leaves at its default is written as that default.
                    this.context.Entry(existingEntity).State = EntityState.Modified;  // Mark as modified
                }

                // Writes the update inside the transaction. If no row has this Id, EF Core throws
                // a concurrency exception, and the handler below rolls back.
                context.SaveChanges();

                var OnUpdateResult = this.OnUpdate(t, transaction);

                if (!OnUpdateResult.IsSucced)
                {
                    if (transaction.GetDbTransaction().Connection != null)
                    {
                        transaction.Rollback();
                    }
                    // Detach finds the entity by Id, so it removes whichever instance is tracked:
                    // the one already there, or the blank one attached above.
                    this.Detach(t);
                    this.SaveTrackData(LogEventLevel.Error, xResultType.Failed, $"Update operation failed for {typeof(T).Name} (ID: {{EntityId}})", OnUpdateResult.Description, entityId: t.Id);

                    return OnUpdateResult;
                }
                if (isSaveChange)
                {
                    transaction.Commit();
                }

                this.SaveTrackData(eventLevel, xResultType.Success, "Update operation succeeded for {Entity} (ID: {EntityId})", entityId: t.Id);

                return new xResult(xResultDefaults.Succed);
            }
            catch (Exception ex)
            {
                if (transaction.GetDbTransaction().Connection != null)
                {
                    transaction.Rollback();
                }
                this.Detach(t);
                // This failure is logged with log type Error, while the hook-failure paths go
                // through SaveTrackData with type Data.
                xLoger.Log(LogEventLevel.Error, xLogType.Error, xResultType.Exception, $"Update operation failed for {typeof(T).Name} (ID: {{EntityId}})", typeof(T), entityId: t.Id, exception: ex);
                return new xResult(false, HttpStatusCode.InternalServerError, ex.Message);
            }
        }

        /// <summary>
        /// Async version of Update with the same tracked-copy logic. It calls OnBeforeUpdateAsync
        /// and OnUpdateAsync, not the synchronous hooks.
        /// </summary>
        public async Task<xResult> UpdateAsync(T t, bool isSaveChange = true, IDbContextTransaction? transaction = null, LogEventLevel eventLevel = LogEventLevel.Verbose)
        {
            transaction ??= context.Database.CurrentTransaction ?? await context.Database.BeginTransactionAsync();

            if (transaction.GetDbTransaction().Connection == null)
            {
                transaction.Dispose();
                transaction = context.Database.BeginTransaction();
            }

            try
            {
                t.UpdatedOn = DateTime.UtcNow;

                var OnBeforeUpdateResult = await this.OnBeforeUpdateAsync(t, transaction);

                if (!OnBeforeUpdateResult.IsSucced)
                {
                    if (transaction.GetDbTransaction().Connection != null)
                    {
                        await transaction.RollbackAsync();
                    }
                    this.SaveTrackData(LogEventLevel.Error, xResultType.Invalid, $"Update operation failed for {typeof(T).Name} (ID: {{EntityId}})", OnBeforeUpdateResult.Description, entityId: t.Id);

                    return OnBeforeUpdateResult;
                }

                // Same rule as in Update: reuse a tracked instance with this Id, because attaching
                // a second instance with the same key would throw.
                var local = this.context.Set<T>().Local.FirstOrDefault(e => e.Id == t.Id);

                if (local != null)
                {
                    // Update existing tracked entity
                    this.context.Entry(local).CurrentValues.SetValues(t);
                }
                else
                {
                    // Attach new entity if not tracked
                    var existingEntity = Activator.CreateInstance<T>();
                    existingEntity.Id = t.Id;
                    this.context.Attach(existingEntity);  // Mark as tracked
                    this.context.Entry(existingEntity).CurrentValues.SetValues(t);
                    this.context.Entry(existingEntity).State = EntityState.Modified;  // Mark as modified
                }

                await context.SaveChangesAsync();

                var OnUpdateResult = await this.OnUpdateAsync(t, transaction);

                if (!OnUpdateResult.IsSucced)
                {
                    if (transaction.GetDbTransaction().Connection != null)
                    {
                        await transaction.RollbackAsync();
                    }
                    this.Detach(t);
                    this.SaveTrackData(LogEventLevel.Error, xResultType.Failed, $"Update operation failed for {typeof(T).Name} (ID: {{EntityId}})", OnUpdateResult.Description, entityId: t.Id);

                    return OnUpdateResult;
                }
                if (isSaveChange)
                {
                    await transaction.CommitAsync();
                }

                this.SaveTrackData(eventLevel, xResultType.Success, "Update operation succeeded for {Entity} (ID: {EntityId})", entityId: t.Id);

                return new xResult(xResultDefaults.Succed);
            }
            catch (Exception ex)
            {
                if (transaction.GetDbTransaction().Connection != null)
                {
                    await transaction.RollbackAsync();
                }
                this.Detach(t);
                xLoger.Log(LogEventLevel.Error, xLogType.Error, xResultType.Exception, $"Update operation failed for {typeof(T).Name} (ID: {{EntityId}})", typeof(T), entityId: t.Id, exception: ex);
                return new xResult(false, HttpStatusCode.InternalServerError, ex.Message);
            }
        }

        /// <summary>
        /// Async counterpart used by UpdateAsync. The default completes at once with success.
        /// </summary>
        protected virtual Task<xResult> OnBeforeUpdateAsync(T t, IDbContextTransaction transaction)
        {
            return Task.FromResult(new xResult(xResultDefaults.Succed));
        }

        /// <summary>
        /// The default accepts every update. A failed result from an override stops the update
        /// before any values are copied or saved.
        /// </summary>
        protected virtual xResult OnBeforeUpdate(T t, IDbContextTransaction transaction)
        {
            return new xResult(xResultDefaults.Succed);
        }

        /// <summary>
        /// Runs after the update is saved but before the commit, so returning a failure here undoes
        /// the update through the rollback.
        /// </summary>
        protected virtual xResult OnUpdate(T t, IDbContextTransaction transaction)
        {
            return new xResult(xResultDefaults.Succed);
        }

        /// <summary>
        /// Async counterpart used by UpdateAsync after the save. The default completes at once with
        /// success.
        /// </summary>
        protected virtual Task<xResult> OnUpdateAsync(T t, IDbContextTransaction transaction)
        {
            return Task.FromResult(new xResult(xResultDefaults.Succed));
        }

        /// <summary>
        /// Soft delete: sets IsRemoved and RemovedOn and saves them as an update, so the row stays
        /// in the table. There is no before-hook here; OnDelete runs after the save and before the
        /// commit.
        /// </summary>
        public xResult Delete(T t, bool isSaveChange = true, IDbContextTransaction? transaction = null, LogEventLevel eventLevel = LogEventLevel.Verbose)
        {
            transaction ??= context.Database.CurrentTransaction ?? context.Database.BeginTransaction();

            if (transaction.GetDbTransaction().Connection == null)
            {
                transaction.Dispose();
                transaction = context.Database.BeginTransaction();
            }

            try
            {
                // The flags are set on the caller's instance first, so they are copied along with
                // its other values in the next step.
                t.IsRemoved = true;
                t.RemovedOn = DateTime.UtcNow;

                // A tracked instance with t's Id receives t's values, since attaching a second
                // instance with the same key would throw.
                var local = this.context.Set<T>().Local.FirstOrDefault(e => e.Id == t.Id);

                if (local != null)
                {
                    // Update existing tracked entity
                    this.context.Entry(local).CurrentValues.SetValues(t);
                }
                else
                {
                    // Attaches t itself, marked Modified, so every column is written from t's
                    // current values, including the two flags just set.
                    this.context.Set<T>().Update(t);
                }

                context.SaveChanges();

                // If OnDelete fails, the rollback undoes the saved flags in the database, but the
                // in-memory instance t keeps IsRemoved set to true.
                var OnDeleteResult = this.OnDelete(t, transaction);

                if (!OnDeleteResult.IsSucced)
                {
                    if (transaction.GetDbTransaction().Connection != null)
                    {
                        transaction.Rollback();
                    }
                    this.SaveTrackData(LogEventLevel.Error, xResultType.Failed, $"Delete operation failed for {typeof(T).Name} (ID: {{EntityId}})", OnDeleteResult.Description, entityId: t.Id);

                    return OnDeleteResult;
                }
                // With isSaveChange false the soft delete stays uncommitted until the caller ends
                // the transaction.
                if (isSaveChange)
                {
                    transaction.Commit();
                }

                this.SaveTrackData(eventLevel, xResultType.Success, $"Delete operation succeeded for {typeof(T).Name} (ID: {{EntityId}})", entityId: t.Id);

                return new xResult(xResultDefaults.Succed);
            }
            catch (Exception ex)
            {
                if (transaction.GetDbTransaction().Connection != null)
                {
                    transaction.Rollback();
                }
                xLoger.Log(LogEventLevel.Error, xLogType.Error, xResultType.Exception, $"Delete operation failed for {typeof(T).Name} (ID: {{EntityId}})", typeof(T), entityId: t.Id, exception: ex);
                return new xResult(false, HttpStatusCode.InternalServerError, ex.Message);
            }
        }

        /// <summary>
        /// Async version of Delete with the same soft-delete and tracked-copy behaviour. It calls
        /// OnDeleteAsync, not the synchronous hook.
        /// </summary>
        public async Task<xResult> DeleteAsync(T t, bool isSaveChange = true, IDbContextTransaction? transaction = null, LogEventLevel eventLevel = LogEventLevel.Verbose)
        {
            transaction ??= context.Database.CurrentTransaction ?? await context.Database.BeginTransactionAsync();

            if (transaction.GetDbTransaction().Connection == null)
            {
                transaction.Dispose();
                transaction = context.Database.BeginTransaction();
            }
            try
            {
                t.IsRemoved = true;
                t.RemovedOn = DateTime.UtcNow;

                // Same tracked-copy rule as the synchronous Delete.
                var local = this.context.Set<T>().Local.FirstOrDefault(e => e.Id == t.Id);

                if (local != null)
                {
                    // Update existing tracked entity
                    this.context.Entry(local).CurrentValues.SetValues(t);
                }
                else
                {
                    // Attaches t and marks it Modified, so every column is written from t.
                    this.context.Set<T>().Update(t);
                }

                await context.SaveChangesAsync();

                var OnDeleteResult = await this.OnDeleteAsync(t, transaction);

                if (!OnDeleteResult.IsSucced)
                {
                    if (transaction.GetDbTransaction().Connection != null)
                    {
                        await transaction.RollbackAsync();
                    }
                    this.SaveTrackData(LogEventLevel.Error, xResultType.Failed, $"Delete operation failed for {typeof(T).Name} (ID: {{EntityId}})", OnDeleteResult.Description, entityId: t.Id);

                    return OnDeleteResult;
                }
                if (isSaveChange)
                {
                    await transaction.CommitAsync();
                }

                this.SaveTrackData(eventLevel, xResultType.Success, "Delete operation succeeded for {Entity} (ID: {EntityId})", entityId: t.Id);

                return new xResult(xResultDefaults.Succed);
            }
            catch (Exception ex)
            {
                if (transaction.GetDbTransaction().Connection != null)
                {
                    await transaction.RollbackAsync();
                }
                xLoger.Log(LogEventLevel.Error, xLogType.Error, xResultType.Exception, $"Delete operation failed for {typeof(T).Name} (ID: {{EntityId}})", typeof(T), entityId: t.Id, exception: ex);
                return new xResult(false, HttpStatusCode.InternalServerError, ex.Message);
            }
        }

        /// <summary>
        /// A write that failed or was refused leaves no copy of t tracked, so later saves on this
        /// context do not try it again.
        /// </summary>
        private void Detach(T t)
        {
            // Matches by Id rather than by reference, so a tracked instance other than t is also
            // detached. Nothing happens when no instance with that Id is tracked.
            var tracked = this.context.Set<T>().Local.FirstOrDefault(e => e.Id == t.Id);
            if (tracked != null)
                this.context.Entry(tracked).State = EntityState.Detached;
        }

        /// <summary>
        /// Loads the entity with GetById and hands it to Delete with the same transaction, so the
        /// lookup and the soft delete share one transaction. GetById reads through Table, so
        /// filters left there by earlier builder calls also apply, and a record they exclude is
        /// reported as not found. The loaded entity is untracked, so Delete attaches it through
        /// Update unless another instance with that Id is already tracked.
        /// </summary>
        public xResult DeleteById(Guid id, bool isSaveChange = true, IDbContextTransaction? transaction = null, LogEventLevel eventLevel = LogEventLevel.Verbose)
        {
            // Only a transaction this method opens itself is ended here when the record is missing.
            var isOwnTransaction = transaction == null && context.Database.CurrentTransaction == null;
            transaction ??= context.Database.CurrentTransaction ?? context.Database.BeginTransaction();

            if (transaction.GetDbTransaction().Connection == null)
            {
                transaction.Dispose();
                transaction = context.Database.BeginTransaction();
                // The replacement transaction was begun here, so this method counts as its owner.
                isOwnTransaction = true;
            }

            // GetById logs only when it finds a record; the not-found case is logged below.
            T? entity = this.GetById(id);

            if (entity == null)
            {
                // For example: with transaction null and no current transaction, isOwnTransaction
                // is true, and the fresh transaction is rolled back and disposed. With a
                // transaction passed in by the caller it is false, and that transaction is left as
                // it was.
                if (isOwnTransaction)
                {
                    transaction.Rollback();
                    transaction.Dispose();
                }
                this.SaveTrackData(LogEventLevel.Error, xResultType.NotFound, "Delete operation failed for {Entity}: no record found with ID {EntityId}", entityId: id);

                // A missing record comes back as a 404 xResult instead of an exception.
                return new xResult(false, HttpStatusCode.NotFound, "Not Found");
            }

            // The transaction is passed explicitly, so Delete reuses it instead of choosing again,
            // and commits or rolls it back by its own rules.
            return this.Delete(entity, isSaveChange: isSaveChange, transaction, eventLevel);
        }

        /// <summary>
        /// Async version of DeleteById, with the same ownership rule and the same dependence on
        /// Table's current filters.
        /// </summary>
        public async Task<xResult> DeleteByIdAsync(Guid id, bool isSaveChange = true, IDbContextTransaction? transaction = null, LogEventLevel eventLevel = LogEventLevel.Verbose)
        {
            // Only a transaction this method opens itself is ended here when the record is missing.
            var isOwnTransaction = transaction == null && context.Database.CurrentTransaction == null;
            transaction ??= context.Database.CurrentTransaction ?? await context.Database.BeginTransactionAsync();

            if (transaction.GetDbTransaction().Connection == null)
            {
                transaction.Dispose();
                transaction = context.Database.BeginTransaction();
                isOwnTransaction = true;
            }

            // Uses the async lookup through Table, so builder filters apply here as well.
            var result = await this.GetByIdAsync(id);

            if (result == null)
            {
                if (isOwnTransaction)
                {
                    await transaction.RollbackAsync();
                    await transaction.DisposeAsync();
                }
                this.SaveTrackData(LogEventLevel.Error, xResultType.NotFound, "Delete operation failed for {Entity}: no record found with ID {EntityId}", entityId: id);

                return new xResult(false, HttpStatusCode.NotFound, "Not Found");
            }

            // Passes on the same transaction, so DeleteAsync commits or rolls it back.
            return await this.DeleteAsync(result, isSaveChange: isSaveChange,transaction, eventLevel);
        }
        /// <summary>
        /// Runs after the soft-delete flags are saved and before the commit; a failed result rolls
        /// them back.
        /// </summary>
        protected virtual xResult OnDelete(T t, IDbContextTransaction transaction)
        {
            return new xResult(xResultDefaults.Succed);
        }

        /// <summary>
        /// Async counterpart used by DeleteAsync. The default completes at once with success.
        /// </summary>
        protected virtual Task<xResult> OnDeleteAsync(T t, IDbContextTransaction transaction)
        {
            return Task.FromResult(new xResult(xResultDefaults.Succed));
        }

        /// <summary>
        /// Runs the composed Table query and loads every matching row. The results are untracked
        /// because Table starts from AsNoTracking. Table is not reset afterwards, so the same
        /// filters apply to the next read.
        /// </summary>
        public List<T> ToList(LogEventLevel eventLevel = LogEventLevel.Verbose)
        {
            try
            {
                var list = this.Table.ToList();

                // The item count is put into the message text. The doubled braces leave {Entity}
                // as a placeholder for the logger.
                this.SaveTrackData(eventLevel, xResultType.Success, $"List retrieval succeeded for {{Entity}} ({list.Count} items)", Extra: new { ItemCount = list.Count });

                return list;
            }
            catch (Exception ex)
            {
                // Any failure is logged and rethrown, so the caller still receives the original
                // exception.
                xLoger.Log(LogEventLevel.Error, xLogType.Data, xResultType.Exception, "List retrieval failed for {Entity}", typeof(T), exception: ex);

                throw;
            }
        }

        /// <summary>
        /// Async version of ToList, with the same untracked results and the same rethrow on
        /// failure.
        /// </summary>
        public async Task<List<T>> ToListAsync(LogEventLevel eventLevel = LogEventLevel.Verbose)
        {
            try
            {
                var list = await this.Table.ToListAsync();

                this.SaveTrackData(eventLevel, xResultType.Success, $"List retrieval succeeded for {{Entity}} ({list.Count} items)", Extra: new { ItemCount = list.Count });

                return list;
            }
            catch (Exception ex)
            {
                xLoger.Log(LogEventLevel.Error, xLogType.Data, xResultType.Exception, "List retrieval failed for {Entity}", typeof(T), exception: ex);

                throw;
            }
        }

        /// <summary>
        /// Searches Table, not the raw set, so earlier Where, Skip or Top calls can hide a record
        /// with this Id. Returns null without logging when nothing matches.
        /// </summary>
        public T? GetById(Guid id, LogEventLevel eventLevel = LogEventLevel.Verbose)
        {
            var result = this.Table.FirstOrDefault(a => a.Id == id);

            if (result != null)
            {
                this.SaveTrackData(eventLevel, xResultType.Success, "Retrieve operation succeeded for {Entity} (ID: {EntityId})", entityId: id);
            }

            return result;
        }

        /// <summary>
        /// Async version of GetById, with the same dependence on Table's current filters and
        /// paging.
        /// </summary>
        public async Task<T?> GetByIdAsync(Guid id, LogEventLevel eventLevel = LogEventLevel.Verbose)
        {
            var result = await this.Table.FirstOrDefaultAsync(a => a.Id == id);

            if (result != null)
            {
                this.SaveTrackData(eventLevel, xResultType.Success, "Retrieve operation succeeded for {Entity} (ID: {EntityId})", entityId: id);
            }

            return result;
        }

        /// <summary>
        /// Discards every filter, ordering, paging step and include, and returns Table to an
        /// untracked query over the whole set. Call it between unrelated queries on the same
        /// instance.
        /// </summary>
        public IModelService<T> ResetTable()
        {
            this.Table = DbSet.AsNoTracking();

            return this;
        }

        /// <summary>
        /// Each call replaces any earlier ordering instead of adding a secondary key, because that
        /// is how Queryable.OrderBy behaves.
        /// </summary>
        public IModelService<T> OrderBy<TKey>(Expression<Func<T, TKey>> expression)
        {
            this.Table = this.Table.OrderBy(expression);

            return this;
        }

        /// <summary>
        /// Like OrderBy, this replaces any earlier ordering instead of adding to it.
        /// </summary>
        public IModelService<T> OrderByDescending<TKey>(Expression<Func<T, TKey>> expression)
        {
            this.Table = this.Table.OrderByDescending(expression);

            return this;
        }

        /// <summary>
        /// The order of paging calls matters. Top(10) then Skip(5) yields rows 6 to 10 of the first
        /// ten, while Skip(5) then Top(10) yields rows 6 to 15.
        /// </summary>
        public IModelService<T> Top(int count)
        {
            this.Table = this.Table.Take(count);

            return this;
        }

        /// <summary>
        /// Without an OrderBy, which rows get skipped depends on the order the database returns
        /// them in.
        /// </summary>
        public IModelService<T> Skip(int count)
        {
            this.Table = this.Table.Skip(count);

            return this;
        }

        /// <summary>
        /// Projects each row with the expression before loading, so only the selected values are
        /// read wherever EF Core can translate the projection.
        /// </summary>
        public List<Tout> ToList<Tout>(Expression<Func<T, Tout>> expression, LogEventLevel eventLevel = LogEventLevel.Verbose)
        {
            try
            {
                var list = this.Table.Select(expression).ToList();

                this.SaveTrackData(eventLevel, xResultType.Success, $"List retrieval succeeded for {{Entity}} ({list.Count} items)", Extra: new { ItemCount = list.Count });

                return list;
            }
            catch (Exception ex)
            {
                xLoger.Log(LogEventLevel.Error, xLogType.Data, xResultType.Exception, "List retrieval failed for {Entity}", typeof(T), exception: ex);

                throw;
            }
        }

        /// <summary>
        /// Uses the index-taking projection: the int is the row's position within the current Table
        /// sequence, starting at 0.
        /// </summary>
        public List<Tout> ToList<Tout>(Expression<Func<T, int, Tout>> expression, LogEventLevel eventLevel = LogEventLevel.Verbose)
        {
            try
            {
                var list = this.Table.Select(expression).ToList();

                this.SaveTrackData(eventLevel, xResultType.Success, $"List retrieval succeeded for {{Entity}} ({list.Count} items)", Extra: new { ItemCount = list.Count });

                return list;
            }
            catch (Exception ex)
            {
                xLoger.Log(LogEventLevel.Error, xLogType.Data, xResultType.Exception, "List retrieval failed for {Entity}", typeof(T), exception: ex);

                throw;
            }
        }

        /// <summary>
        /// Async version of the projecting ToList; a failure is logged and rethrown.
        /// </summary>
        public async Task<List<Tout>> ToListAsync<Tout>(Expression<Func<T, Tout>> expression, LogEventLevel eventLevel = LogEventLevel.Verbose)
        {
            try
            {
                var list = await this.Table.Select(expression).ToListAsync();

                this.SaveTrackData(eventLevel, xResultType.Success, $"List retrieval succeeded for {{Entity}} ({list.Count} items)", Extra: new { ItemCount = list.Count });

                return list;
            }
            catch (Exception ex)
            {
                xLoger.Log(LogEventLevel.Error, xLogType.Data, xResultType.Exception, "List retrieval failed for {Entity}", typeof(T), exception: ex);

                throw;
            }
        }

        /// <summary>
        /// Async version of the index-taking projection.
        /// </summary>
        public async Task<List<Tout>> ToListAsync<Tout>(Expression<Func<T, int, Tout>> expression, LogEventLevel eventLevel = LogEventLevel.Verbose)
        {
            try
            {
                var list = await this.Table.Select(expression).ToListAsync();

                this.SaveTrackData(eventLevel, xResultType.Success, $"List retrieval succeeded for {{Entity}} ({list.Count} items)", Extra: new { ItemCount = list.Count });

                return list;
            }
            catch (Exception ex)
            {
                xLoger.Log(LogEventLevel.Error, xLogType.Data, xResultType.Exception, "List retrieval failed for {Entity}", typeof(T), exception: ex);

                throw;
            }
        }

        /// <summary>
        /// Flattens a collection taken from each row into one list. For example, two rows with 2
        /// and 3 children give 5 items.
        /// </summary>
        public List<Tout> ToListMany<Tout>(Expression<Func<T, IEnumerable<Tout>>> expression, LogEventLevel eventLevel = LogEventLevel.Verbose)
        {
            try
            {
                var list = this.Table.SelectMany(expression).ToList();

                this.SaveTrackData(eventLevel, xResultType.Success, $"List retrieval succeeded for {{Entity}} ({list.Count} items)", Extra: new { ItemCount = list.Count });

                return list;
            }
            catch (Exception ex)
            {
                xLoger.Log(LogEventLevel.Error, xLogType.Data, xResultType.Exception, "List retrieval failed for {Entity}", typeof(T), exception: ex);

                throw;
            }
        }

        /// <summary>
        /// Async version of ToListMany.
        /// </summary>
        public async Task<List<Tout>> ToListManyAsync<Tout>(Expression<Func<T, IEnumerable<Tout>>> expression, LogEventLevel eventLevel = LogEventLevel.Verbose)
        {
            try
            {
                var list = await this.Table.SelectMany(expression).ToListAsync();

                this.SaveTrackData(eventLevel, xResultType.Success, $"List retrieval succeeded for {{Entity}} ({list.Count} items)", Extra: new { ItemCount = list.Count });

                return list;
            }
            catch (Exception ex)
            {
                xLoger.Log(LogEventLevel.Error, xLogType.Data, xResultType.Exception, "List retrieval failed for {Entity}", typeof(T), exception: ex);

                throw;
            }
        }

        /// <summary>
        /// Each call wraps the query built so far, so successive Where calls combine with AND.
        /// </summary>
        public IModelService<T> Where(Expression<Func<T, bool>> expression)
        {
            this.Table = this.Table.Where(expression);

            return this;
        }

        /// <summary>
        /// Narrows Table to one row per distinct key value.
        /// </summary>
        public IModelService<T> DistinctBy<Tout>(Expression<Func<T, Tout>> expression)
        {
            this.Table = this.Table.DistinctBy(expression);

            return this;
        }

        /// <summary>
        /// Keeps only distinct rows of T in Table.
        /// </summary>
        public IModelService<T> Distinct<Tout>()
        {
            this.Table = this.Table.Distinct<T>();

            return this;
        }

        /// <summary>
        /// Adds eager loading of a navigation given as a string, which may be a dot-separated path
        /// for nested navigations. An unknown path fails when the query runs, not here.
        /// </summary>
        public IModelService<T> Include(string IncludePath)
        {
            this.Table = this.Table.Include(IncludePath);

            return this;
        }

        /// <summary>
        /// Throws when the query has no rows. The exception is logged and rethrown, so callers that
        /// can get an empty result should use FirstOrDefault.
        /// </summary>
        public T First(LogEventLevel eventLevel = LogEventLevel.Verbose)
        {
            try
            {
                var item = this.Table.First();

                this.SaveTrackData(eventLevel, xResultType.Success, "Retrieve operation succeeded for {Entity} (ID: {EntityId})", entityId: item.Id);

                return item;
            }
            catch (ArgumentNullException ex)
            {
                this.SaveTrackData(LogEventLevel.Error, xResultType.NotFound, "Retrieve operation failed for {Entity} — no record found", description: ex.ToString());
                throw;
            }
            catch (Exception ex)
            {
                this.SaveTrackData(LogEventLevel.Error, xResultType.Exception, "Retrieve operation failed for {Entity}", description: ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Async version of First, with the same log-and-rethrow behaviour.
        /// </summary>
        public async Task<T> FirstAsync(LogEventLevel eventLevel = LogEventLevel.Verbose)
        {
            try
            {
                var item = await Table.FirstAsync();

                this.SaveTrackData(eventLevel, xResultType.Success, "Retrieve operation succeeded for {Entity} (ID: {EntityId})", entityId: item.Id);

                return item;
            }
            catch (ArgumentNullException ex)
            {
                this.SaveTrackData(LogEventLevel.Error, xResultType.NotFound, "Retrieve operation failed for {Entity} — no record found", description: ex.ToString());
                throw;
            }
            catch (Exception ex)
            {
                this.SaveTrackData(LogEventLevel.Error, xResultType.Exception, "Retrieve operation failed for {Entity}", description: ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// The predicate is applied on top of Table's existing filters and paging.
        /// </summary>
        public T First(Expression<Func<T, bool>> expression, LogEventLevel eventLevel = LogEventLevel.Verbose)
        {
            try
            {
                var item = this.Table.First(expression);

                this.SaveTrackData(eventLevel, xResultType.Success, "Retrieve operation succeeded for {Entity} (ID: {EntityId})", entityId: item.Id, Extra: new { expression });

                return item;
            }
            catch (ArgumentNullException ex)
            {
                this.SaveTrackData(LogEventLevel.Error, xResultType.NotFound, "Retrieve operation failed for {Entity} — no record found", description: ex.ToString(), Extra: new { expression });
                throw;
            }
            catch (Exception ex)
            {
                this.SaveTrackData(LogEventLevel.Error, xResultType.Exception, "Retrieve operation failed for {Entity}", description: ex.ToString(), Extra: new { expression });
                throw;
            }
        }
        /// <summary>
        /// Async version of First with a predicate.
        /// </summary>
        public async Task<T> FirstAsync(Expression<Func<T, bool>> expression, LogEventLevel eventLevel = LogEventLevel.Verbose)
        {
            try
            {
                var item = await this.Table.FirstAsync(expression);

                this.SaveTrackData(eventLevel, xResultType.Success, "Retrieve operation succeeded for {Entity} (ID: {EntityId})", entityId: item.Id, Extra: new { expression });

                return item;
            }
            catch (ArgumentNullException ex)
            {
                this.SaveTrackData(LogEventLevel.Error, xResultType.NotFound, "Retrieve operation failed for {Entity} — no record found", description: ex.ToString(), Extra: new { expression });
                throw;
            }
            catch (Exception ex)
            {
                this.SaveTrackData(LogEventLevel.Error, xResultType.Exception, "Retrieve operation failed for {Entity}", description: ex.ToString(), Extra: new { expression });
                throw;
            }
        }

        /// <summary>
        /// Returns null when there are no rows and logs only when a row is found. Without an
        /// OrderBy, which row comes first depends on the database.
        /// </summary>
        public T? FirstOrDefault(LogEventLevel eventLevel = LogEventLevel.Verbose)
        {
            var item = this.Table.FirstOrDefault();

            if (item != null)
            {
                this.SaveTrackData(eventLevel, xResultType.Success, "Retrieve operation succeeded for {Entity} (ID: {EntityId})", entityId: item.Id);
            }

            return item;
        }

        /// <summary>
        /// Async version of FirstOrDefault; it also logs only when a row is found.
        /// </summary>
        public async Task<T?> FirstOrDefaultAsync(LogEventLevel eventLevel = LogEventLevel.Verbose)
        {
            var item = await this.Table.FirstOrDefaultAsync();

            if (item != null)
            {
                this.SaveTrackData(eventLevel, xResultType.Success, "Retrieve operation succeeded for {Entity} (ID: {EntityId})", entityId: item.Id);
            }

            return item;
        }

        /// <summary>
        /// The predicate is applied on top of Table's existing filters; this returns null when
        /// nothing matches.
        /// </summary>
        public T? FirstOrDefault(Expression<Func<T, bool>> expression, LogEventLevel eventLevel = LogEventLevel.Verbose)
        {
            var item = this.Table.FirstOrDefault(expression);

            if (item != null)
            {
                this.SaveTrackData(eventLevel, xResultType.Success, "Retrieve operation succeeded for {Entity} (ID: {EntityId})", entityId: item.Id, Extra: new { expression });
            }

            return item;
        }

        /// <summary>
        /// Async version of FirstOrDefault with a predicate.
        /// </summary>
        public async Task<T?> FirstOrDefaultAsync(Expression<Func<T, bool>> expression, LogEventLevel eventLevel = LogEventLevel.Verbose)
        {
            var item = await this.Table.FirstOrDefaultAsync(expression);

            if (item != null)
            {
                this.SaveTrackData(eventLevel, xResultType.Success, "Retrieve operation succeeded for {Entity} (ID: {EntityId})", entityId: item.Id, Extra: new { expression });
            }

            return item;
        }

        /// <summary>
        /// EF Core requires an OrderBy on Table before Last. On an unordered query it throws, and
        /// the exception is logged and rethrown here.
        /// </summary>
        public T Last(LogEventLevel eventLevel = LogEventLevel.Verbose)
        {
            try
            {
                var item = this.Table.Last();

                this.SaveTrackData(eventLevel, xResultType.Success, "Retrieve operation succeeded for {Entity} (ID: {EntityId})", entityId: item.Id);

                return item;
            }
            catch (ArgumentNullException ex)
            {
                this.SaveTrackData(LogEventLevel.Error, xResultType.NotFound, "Retrieve operation failed for {Entity} — no record found", description: ex.ToString());
                throw;
            }
            catch (Exception ex)
            {
                this.SaveTrackData(LogEventLevel.Error, xResultType.Exception, "Retrieve operation failed for {Entity}", description: ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Async version of Last, with the same need for an ordering.
        /// </summary>
        public async Task<T> LastAsync(LogEventLevel eventLevel = LogEventLevel.Verbose)
        {
            try
            {
                var item = await Table.LastAsync();

                this.SaveTrackData(eventLevel, xResultType.Success, "Retrieve operation succeeded for {Entity} (ID: {EntityId})", entityId: item.Id);

                return item;
            }
            catch (ArgumentNullException ex)
            {
                this.SaveTrackData(LogEventLevel.Error, xResultType.NotFound, "Retrieve operation failed for {Entity} — no record found", description: ex.ToString());
                throw;
            }
            catch (Exception ex)
            {
                this.SaveTrackData(LogEventLevel.Error, xResultType.Exception, "Retrieve operation failed for {Entity}", description: ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// The predicate is combined with Table's filters, and an ordering is still needed for EF
        /// Core to run it.
        /// </summary>
        public T Last(Expression<Func<T, bool>> expression, LogEventLevel eventLevel = LogEventLevel.Verbose)
        {
            try
            {
                var item = this.Table.Last(expression);

                this.SaveTrackData(eventLevel, xResultType.Success, "Retrieve operation succeeded for {Entity} (ID: {EntityId})", entityId: item.Id, Extra: new { expression });

                return item;
            }
            catch (ArgumentNullException ex)
            {
                this.SaveTrackData(LogEventLevel.Error, xResultType.NotFound, "Retrieve operation failed for {Entity} — no record found", description: ex.ToString(), Extra: new { expression });
                throw;
            }
            catch (Exception ex)
            {
                this.SaveTrackData(LogEventLevel.Error, xResultType.Exception, "Retrieve operation failed for {Entity}", description: ex.ToString(), Extra: new { expression });
                throw;
            }
        }
        /// <summary>
        /// Async version of Last with a predicate.
        /// </summary>
        public async Task<T> LastAsync(Expression<Func<T, bool>> expression, LogEventLevel eventLevel = LogEventLevel.Verbose)
        {
            try
            {
                var item = await this.Table.LastAsync(expression);

                this.SaveTrackData(eventLevel, xResultType.Success, "Retrieve operation succeeded for {Entity} (ID: {EntityId})", entityId: item.Id, Extra: new { expression });

                return item;
            }
            catch (ArgumentNullException ex)
            {
                this.SaveTrackData(LogEventLevel.Error, xResultType.NotFound, "Retrieve operation failed for {Entity} — no record found", description: ex.ToString(), Extra: new { expression });
                throw;
            }
            catch (Exception ex)
            {
                this.SaveTrackData(LogEventLevel.Error, xResultType.Exception, "Retrieve operation failed for {Entity}", description: ex.ToString(), Extra: new { expression });
                throw;
            }
        }

        /// <summary>
        /// Returns null when there are no rows. An ordering on Table is still required by EF Core.
        /// </summary>
        public T? LastOrDefault(LogEventLevel eventLevel = LogEventLevel.Verbose)
        {
            var item = this.Table.LastOrDefault();

            if (item != null)
            {
                this.SaveTrackData(eventLevel, xResultType.Success, "Retrieve operation succeeded for {Entity} (ID: {EntityId})", entityId: item.Id);
            }

            return item;
        }

        /// <summary>
        /// Async version of LastOrDefault.
        /// </summary>
        public async Task<T?> LastOrDefaultAsync(LogEventLevel eventLevel = LogEventLevel.Verbose)
        {
            var item = await this.Table.LastOrDefaultAsync();

            if (item != null)
            {
                this.SaveTrackData(eventLevel, xResultType.Success, "Retrieve operation succeeded for {Entity} (ID: {EntityId})", entityId: item.Id);
            }

            return item;
        }

        /// <summary>
        /// The predicate is applied on top of Table's filters; this returns null when nothing
        /// matches.
        /// </summary>
        public T? LastOrDefault(Expression<Func<T, bool>> expression, LogEventLevel eventLevel = LogEventLevel.Verbose)
        {
            var item = this.Table.LastOrDefault(expression);

            if (item != null)
            {
                this.SaveTrackData(eventLevel, xResultType.Success, "Retrieve operation succeeded for {Entity} (ID: {EntityId})", entityId: item.Id, Extra: new { expression });
            }

            return item;
        }

        /// <summary>
        /// Async version of LastOrDefault with a predicate.
        /// </summary>
        public async Task<T?> LastOrDefaultAsync(Expression<Func<T, bool>> expression, LogEventLevel eventLevel = LogEventLevel.Verbose)
        {
            var item = await this.Table.LastOrDefaultAsync(expression);

            if (item != null)
            {
                this.SaveTrackData(eventLevel, xResultType.Success, "Retrieve operation succeeded for {Entity} (ID: {EntityId})", entityId: item.Id, Extra: new { expression });
            }

            return item;
        }

        /// <summary>
        /// Runs against Table, so active filters and paging narrow the check. Nothing is logged.
        /// </summary>
        public bool Any(Expression<Func<T, bool>> expression)
        {
            return this.Table.Any(expression);
        }

        public async Task<bool> AnyAsync(Expression<Func<T, bool>> expression)
        {
            return await this.Table.AnyAsync(expression);
        }

        /// <summary>
        /// Returns true when Table has no rows, because no row can fail the predicate.
        /// </summary>
        public bool All(Expression<Func<T, bool>> expression)
        {
            return this.Table.All(expression);
        }

        public async Task<bool> AllAsync(Expression<Func<T, bool>> expression)
        {
            return await this.Table.AllAsync(expression);
        }
        /// <summary>
        /// Counts the rows of the composed Table, including any Top or Skip limits. For example,
        /// Top(10) over 25 rows counts 10.
        /// </summary>
        public int Count(Expression<Func<T, bool>> expression)
        {
            return this.Table.Count(expression);
        }

        /// <summary>
        /// Counts every row the current Table would return, after all filters and paging.
        /// </summary>
        public int Count()
        {
            return this.Table.Count();
        }

        public async Task<int> CountAsync(Expression<Func<T, bool>> expression)
        {
            return await this.Table.CountAsync(expression);
        }

        public async Task<int> CountAsync()
        {
            return await Table.CountAsync();
        }

        /// <summary>
        /// For a non-nullable Tout, an empty Table throws; for a nullable Tout, it returns null.
        /// </summary>
        public Tout? Min<Tout>(Expression<Func<T, Tout>> expression)
        {
            return Table.Min(expression);
        }

        public async Task<Tout?> MinAsync<Tout>(Expression<Func<T, Tout>> expression)
        {
            return await Table.MinAsync(expression);
        }

        /// <summary>
        /// Returns the row with the smallest key under the current Table filters.
        /// </summary>
        public T? MinBy<Tout>(Expression<Func<T, Tout>> expression)
        {
            return Table.MinBy(expression);
        }

        /// <summary>
        /// Follows the same empty-sequence rule as Min: a non-nullable Tout throws, and a nullable
        /// one returns null.
        /// </summary>
        public Tout? Max<Tout>(Expression<Func<T, Tout>> expression)
        {
            return Table.Max(expression);
        }

        public async Task<Tout?> MaxAsync<Tout>(Expression<Func<T, Tout>> expression)
        {
            return await Table.MaxAsync(expression);
        }

        /// <summary>
        /// Returns the row with the largest key under the current Table filters.
        /// </summary>
        public T? MaxBy<Tout>(Expression<Func<T, Tout>> expression)
        {
            return Table.MaxBy(expression);
        }
    }
}
