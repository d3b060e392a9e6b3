/*
 * Gets or sets whether an object is on fire.
 */
namespace Rage
{
	public interface IBurnable
	{
		bool IsBurning { get; set; }
	}
}
