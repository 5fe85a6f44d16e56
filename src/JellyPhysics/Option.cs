namespace JellyPhysics
{
    /// <summary>
    /// The empty value: Option.None converts to an empty Option&lt;T&gt; of any T.
    /// </summary>
    public sealed class Option
    {
        public static readonly Option None = new Option();

        private Option()
        {
        }
    }
}
