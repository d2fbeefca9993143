/*
 * Keeps one process-wide Hangfire job storage and at most one background job server, both guarded
 * by a single lock. Either Init overload sets the storage and also makes it Hangfire's global
 * JobStorage.Current; only the first call has any effect. EnsureStarted needs that storage and
 * builds the server once. Stop disposes the server so a later EnsureStarted can build a new one on
 * the same storage.
 */
using System;
using Hangfire;
using Hangfire.AspNetCore;
using Hangfire.SqlServer;
using Microsoft.Extensions.DependencyInjection;

namespace velvoLix.Hangfire
{
    /// <summary>
    /// Configure and control BackgroundJobServer without leaking Hangfire packages to other projects.
    /// </summary>
    public static class xHangfireManager
    {
        /// <summary>
        /// One lock covers both _storage and _server, so Init, EnsureStarted, Stop and Storage
        /// reads never interleave.
        /// </summary>
        private static readonly object _lock = new();

        /// <summary>
        /// The server fetches only these six queue names; jobs put on any other queue wait
        /// unprocessed.
        /// </summary>
        private static readonly string[] _queues = new[]
        {
            "default", "sms", "retry-service",
            "timer", "retry-timer",
            "import-queue"
        };

        /// <summary>
        /// Null until EnsureStarted runs, and null again after Stop.
        /// </summary>
        private static BackgroundJobServer? _server;
        /// <summary>
        /// Set by the first Init call and never cleared, not even by Stop.
        /// </summary>
        private static JobStorage? _storage;

        public static JobStorage Storage
        {
            get
            {
                lock (_lock)
                    return _storage ?? throw new InvalidOperationException(
                        "Hangfire storage not initialized. Call Init(...) first.");
            }
        }

        public static void Init(string connectionString)
        {
            // Checked before the lock, so a blank string throws even when storage already exists.
            if (string.IsNullOrWhiteSpace(connectionString))
                throw new ArgumentException("connectionString is null/empty", nameof(connectionString));

            lock (_lock)
            {
                // A later call returns silently, even with a different connection string.
                if (_storage != null)
                    return;

                var opts = new SqlServerStorageOptions
                {
                    SlidingInvisibilityTimeout = TimeSpan.FromMinutes(5),
                    QueuePollInterval = TimeSpan.FromSeconds(5),
                    CommandBatchMaxTimeout = TimeSpan.FromMinutes(5),
                    UseRecommendedIsolationLevel = true,

                    DisableGlobalLocks = true,
                };

                _storage = new SqlServerStorage(connectionString, opts);
                // Static Hangfire calls such as BackgroundJob.Enqueue use this global storage.
                JobStorage.Current = _storage;
            }
        }

        /// <summary>
        /// Takes a storage made elsewhere (the in-memory stand-in when the database is SQLite);
        /// like Init(connectionString), only the first call takes effect.
        /// </summary>
        public static void Init(JobStorage storage)
        {
            lock (_lock)
            {
                if (_storage != null)
                    return;
                // The null check comes after the early return, so a null argument only throws
                // while storage is still unset.
                _storage = storage ?? throw new ArgumentNullException(nameof(storage));
                JobStorage.Current = _storage;
            }
        }

        public static void EnsureStarted(IServiceScopeFactory scopeFactory)
        {
            // Throws on null even when a server is already running.
            if (scopeFactory == null) throw new ArgumentNullException(nameof(scopeFactory));

            lock (_lock)
            {
                if (_server != null)
                    return;

                // Either Init overload satisfies this check, whatever the message says.
                if (_storage == null)
                    throw new InvalidOperationException("Call Init(connectionString) before EnsureStarted().");

                // WorkerCount 1 means jobs from all six queues run one at a time.
                var options = new BackgroundJobServerOptions
                {
                    Queues = _queues,

                    Activator = new AspNetCoreJobActivator(scopeFactory), // DI-friendly job execution

                    HeartbeatInterval = TimeSpan.FromSeconds(30),
                    ServerCheckInterval = TimeSpan.FromSeconds(30),
                    SchedulePollingInterval = TimeSpan.FromSeconds(15),

                    WorkerCount = 1,
                    // Job bodies run on the worker thread, where MyJobController's [ThreadStatic] JobId is set.
                    TaskScheduler = null
                };

                _server = new BackgroundJobServer(options, _storage);
            }
        }

        public static void Stop()
        {
            lock (_lock)
            {
                // The null-conditional call makes repeated Stop calls harmless.
                _server?.Dispose();
                _server = null;
            }
        }
    }
}
