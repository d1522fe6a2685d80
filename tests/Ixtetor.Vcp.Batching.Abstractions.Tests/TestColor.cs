/*
 * Byte-backed color values for test rows, with no zero member.
 */
namespace Ixtetor.Vcp.Batching.Tests;

public enum TestColor : byte
{
    Red = 1,
    Green = 2
}
