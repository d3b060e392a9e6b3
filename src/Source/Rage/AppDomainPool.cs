namespace Rage
{
    using System;
    using System.Collections.Concurrent;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Represents a pool of <see cref="AppDomain"/>s and maintains
    /// their affinity with the game threads.
    /// </summary>
    public class AppDomainPool : IDisposable
    {
        /// <summary>
        /// Creates a new instance of the <see cref="AppDomainPool"/> class.
        /// </summary>
        /// <param name="poolSize">
        /// The target number of <see cref="AppDomain"/> objects to allocate into the <see langword="this"/> object.
        /// </param>
        public extern AppDomainPool(int poolSize);

        /// <summary>
        /// Gets an <see cref="AppDomain"/> already mapped to the current thread.
        /// </summary>
        /// <returns>
        /// An <see cref="AppDomain"/> for the current thread.
        /// If <see cref="RequestNamedAppDomain(string)"/> has been invoked on this thread and <see cref="SetSharedAppDomainData(string, object)"/>,
        /// will also return the <see cref="AppDomain"/> with the target domain name.
        /// </returns>
        public extern AppDomain GetAppDomain();

        /// <summary>
        /// Requests a named <see cref="AppDomain"/> with the specified name.
        /// </summary>
        /// <param name="appDomainName">The name of the app domain to get or create.</param>
        public extern void RequestNamedAppDomain(string appDomainName);

        /// <summary>
        /// Gets a previously-created named <see cref="AppDomain"/>.
        /// This should have been created via <see cref="RequestNamedAppDomain(string)"/>.
        /// </summary>
        /// <param name="appDomainName">The name of the <see cref="AppDomain"/> to get.</param>
        /// <returns>The named <see cref="AppDomain"/>.</returns>
        public extern AppDomain GetNamedAppDomain(string appDomainName);

        /// <summary>
        /// Sets the thread-local AppDomain pool data for the current thread.
        /// Note that this data will only persist on the named app domain fiber.
        /// </summary>
        /// <param name="key">The key of the data to store.</param>
        /// <param name="value">The value of the data to store.</param>
        public extern void SetSharedAppDomainData(string key, object value);

        /// <summary>
        /// Releases the unmanaged resources used by the <see cref="AppDomainPool"/> and optionally releases the managed resources.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected virtual extern void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing);

        /// <summary>
        /// Releases all resources used by the <see cref="AppDomainPool"/>.
        /// </summary>
        public extern void Dispose();
		
		/// <summary>
        /// Finalizes an instance of the <see cref="AppDomainPool"/> class.
        /// </summary>
        extern ~AppDomainPool();
    }
}
