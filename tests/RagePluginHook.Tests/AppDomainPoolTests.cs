/*
 * Checks AppDomainPool from one thread: the thread keeps the same domain until it requests a named
 * one, which then becomes its domain and holds shared data set afterwards, while a name never
 * requested gives null.
 */
using Rage;
using Xunit;

namespace RagePluginHook.Tests
{
    public class AppDomainPoolTests
    {
        [Fact]
        public void AThreadKeepsItsDomainUntilItRequestsANamedOneWhichThenHoldsItsSharedData()
        {
            using var pool = new AppDomainPool(2);
            var first = pool.GetAppDomain();
            Assert.Same(first, pool.GetAppDomain());

            pool.RequestNamedAppDomain("plugin domain");
            pool.SetSharedAppDomainData("key", "value");

            Assert.Same(pool.GetNamedAppDomain("plugin domain"), pool.GetAppDomain());
            Assert.Equal("value", pool.GetNamedAppDomain("plugin domain").GetData("key"));
            Assert.Null(pool.GetNamedAppDomain("never requested"));
        }
    }
}
