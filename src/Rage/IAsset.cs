/*
 * Asset lifecycle: check loaded, start loading, load and wait, dismiss.
 */
namespace Rage
{
	public interface IAsset
	{
		bool IsLoaded { get; }

		void Load();

		void LoadAndWait();

		void Dismiss();
	}
}
