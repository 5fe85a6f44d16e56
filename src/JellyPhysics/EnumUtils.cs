namespace JellyPhysics
{
    public static class EnumUtils
    {
        /// <summary>
        /// True when the colour has more than one colour bit.
        /// </summary>
        public static bool IsMixedColor(PuzzlePieceColor color)
        {
            int value = (int)color;
            return (value & (value - 1)) != 0;
        }

        /// <summary>
        /// The lowest colour of a mix.
        /// </summary>
        public static PuzzlePieceColor SelectOneColor(PuzzlePieceColor color)
        {
            int value = (int)color;
            return (PuzzlePieceColor)(value & -value);
        }
    }
}
