/*
 * A single operation that deletes the object.
 */
namespace Rage;

public interface IDeletable
{
    void Delete();
}
