/*
 * An asset that also carries a name.
 */
namespace Rage
{
	public interface INamedAsset : IAsset
	{
		string Name { get; }
	}
}
