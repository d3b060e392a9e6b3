/*
 * Gets or sets whether an object is visible.
 */
namespace Rage
{
	public interface IVisual
	{
		bool IsVisible { get; set; }
	}
}
