namespace JellyPhysics
{
    /// <summary>
    /// One objective of a level; its Type tells which of the other fields it reads.
    /// </summary>
    public class ObjectiveConfig
    {
        public ObjectiveConfigType Type;
        public PuzzlePieceColor Colour;
        public PuzzlePieceType PieceType;
        public string BrushName;
        public ModifierType Modifier;
        public PuzzlePieceConfig PuzzlePiece;
    }
}
