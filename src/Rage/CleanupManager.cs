using System;
using System.Collections.Generic;

namespace Rage
{
	public sealed class CleanupManager : IDisposable
	{
		List<IDeletable> reapingList;

		public CleanupManager()
		{
			reapingList = new List<IDeletable>();
		}

		public void Add(IDeletable deletable)
		{
			reapingList.Add(deletable);
		}

		public void Remove(IDeletable deletable)
		{
			reapingList.Remove(deletable);
		}

		protected void Dispose(bool disposing)
		{
			if (reapingList == null)
				return;

            // Works on a copy, so a Delete that calls Remove on this manager does not change the
            // list being enumerated.
            foreach (IDeletable reapable in reapingList.ToArray())
            {
                // Resource objects which need to be persisted across AppDomains are also added to this CleanupManager,
                // so we need to avoid doubly-destroying them.
                if (reapable is IPersistable { IsPersistent: true })
                    continue;

				reapable.Delete();
            }
			// A null list marks the manager as disposed, so a second Dispose returns at once.
			reapingList = null;
		}

		public void Dispose()
		{
			Dispose(true);
		}
	}
}
