/*
 * Exposes an object's memory address as a raw pointer.
 */
using System;

namespace Rage
{
    public interface IAddressable
    {
        IntPtr MemoryAddress { get; }
    }
}
