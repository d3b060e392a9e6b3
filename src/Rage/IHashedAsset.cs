/*
 * An asset that also carries a numeric hash.
 */
namespace Rage
{
	public interface IHashedAsset : IAsset
	{
		uint Hash { get; }
	}
}
