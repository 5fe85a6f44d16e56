using System;

namespace JellyPhysics
{
    /// <summary>
    /// The five colours as flags: a mixed colour has several bits.
    /// </summary>
    [Flags]
    public enum PuzzlePieceColor
    {
        First = 1,
        Second = 2,
        Third = 4,
        Fourth = 8,
        Fifth = 16
    }
}
