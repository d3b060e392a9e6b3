namespace Rage
{
    using System;
    using System.Collections.Concurrent;
    using System.Linq;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Represents a pool of <see cref="AppDomain"/>s and maintains
    /// their affinity with the game threads.
    /// </summary>
    public class AppDomainPool : IDisposable
    {
        /// <summary>
        /// Domains created up front and not yet given to a thread. A domain replaced by a named one
        /// also returns here.
        /// </summary>
        private readonly ConcurrentQueue<AppDomain> _Pool = new ConcurrentQueue<AppDomain>();
        /// <summary>
        /// Maps a managed thread id to its domain. A thread keeps the same domain until
        /// RequestNamedAppDomain replaces it.
        /// </summary>
        private readonly ConcurrentDictionary<int, AppDomain> _ThreadDomains = new ConcurrentDictionary<int, AppDomain>();
        /// <summary>
        /// One domain per name, created on first request and shared by every thread that requests
        /// that name.
        /// </summary>
        private readonly ConcurrentDictionary<string, AppDomain> _NamedDomains = new ConcurrentDictionary<string, AppDomain>();
        private bool _Disposed;

        /// <summary>
        /// Creates a new instance of the <see cref="AppDomainPool"/> class.
        /// </summary>
        /// <param name="poolSize">
        /// The target number of <see cref="AppDomain"/> objects to allocate into the <see langword="this"/> object.
        /// </param>
        public AppDomainPool(int poolSize)
        {
            // A zero or negative size creates nothing. Domains are then made on demand by
            // GetAppDomain.
            for (int i = 0; i < poolSize; i++)
                _Pool.Enqueue(AppDomain.CreateDomain($"AppDomainPool #{i}"));
        }

        /// <summary>
        /// Gets an <see cref="AppDomain"/> already mapped to the current thread.
        /// </summary>
        /// <returns>
        /// An <see cref="AppDomain"/> for the current thread.
        /// If <see cref="RequestNamedAppDomain(string)"/> has been invoked on this thread and <see cref="SetSharedAppDomainData(string, object)"/>,
        /// will also return the <see cref="AppDomain"/> with the target domain name.
        /// </returns>
        public AppDomain GetAppDomain()
        {
            // The key is the calling thread's id, so only this thread adds this entry. An empty
            // pool falls back to a new domain named after the thread.
            return _ThreadDomains.GetOrAdd(Environment.CurrentManagedThreadId, _ =>
                _Pool.TryDequeue(out AppDomain domain) ? domain : AppDomain.CreateDomain($"AppDomainPool thread {Environment.CurrentManagedThreadId}"));
        }

        /// <summary>
        /// Requests a named <see cref="AppDomain"/> with the specified name.
        /// </summary>
        /// <param name="appDomainName">The name of the app domain to get or create.</param>
        public void RequestNamedAppDomain(string appDomainName)
        {
            // replaced is set by the update delegate only, and stays null when the thread had no
            // domain yet.
            AppDomain named = _NamedDomains.GetOrAdd(appDomainName, name => AppDomain.CreateDomain(name)), replaced = null;
            _ThreadDomains.AddOrUpdate(Environment.CurrentManagedThreadId, named, (_, previous) => { replaced = previous; return named; });

            // The pool's domain that the thread had goes back to the pool, for Dispose to unload with the others.
            if (replaced != null && !_NamedDomains.Values.Contains(replaced)) _Pool.Enqueue(replaced);
        }

        /// <summary>
        /// Gets a previously-created named <see cref="AppDomain"/>.
        /// This should have been created via <see cref="RequestNamedAppDomain(string)"/>.
        /// </summary>
        /// <param name="appDomainName">The name of the <see cref="AppDomain"/> to get.</param>
        /// <returns>The named <see cref="AppDomain"/>.</returns>
        public AppDomain GetNamedAppDomain(string appDomainName)
        {
            // Returns null for an unknown name and never creates a domain.
            return _NamedDomains.TryGetValue(appDomainName, out AppDomain domain) ? domain : null;
        }

        /// <summary>
        /// Sets the thread-local AppDomain pool data for the current thread.
        /// Note that this data will only persist on the named app domain fiber.
        /// </summary>
        /// <param name="key">The key of the data to store.</param>
        /// <param name="value">The value of the data to store.</param>
        public void SetSharedAppDomainData(string key, object value)
        {
            // Stores into the thread's current domain, taking one from the pool or creating one if
            // the thread has none.
            GetAppDomain().SetData(key, value);
        }

        /// <summary>
        /// Releases the unmanaged resources used by the <see cref="AppDomainPool"/> and optionally releases the managed resources.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Guards against unloading twice, when Dispose is called again or the finalizer runs
            // after Dispose.
            if (_Disposed) return;
            _Disposed = true;

            // A named domain is also held in the thread map, so duplicates by reference are
            // dropped before unloading.
            var domains = new System.Collections.Generic.List<AppDomain>();
            foreach (AppDomain domain in _Pool.Concat(_ThreadDomains.Values).Concat(_NamedDomains.Values))
            {
                if (!domains.Exists(known => ReferenceEquals(known, domain))) domains.Add(domain);
            }

            foreach (AppDomain domain in domains)
            {
                // Only a failed unload is swallowed, so one such domain does not stop the rest.
                try { AppDomain.Unload(domain); }
                catch (CannotUnloadAppDomainException) { }
            }
        }

        /// <summary>
        /// Releases all resources used by the <see cref="AppDomainPool"/>.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
		
		/// <summary>
        /// Finalizes an instance of the <see cref="AppDomainPool"/> class.
        /// </summary>
        ~AppDomainPool()
        {
            // The finalizer also unloads the domains, because Dispose(false) skips no step.
            Dispose(false);
        }
    }
}
