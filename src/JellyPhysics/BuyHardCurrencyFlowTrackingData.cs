namespace JellyPhysics
{
    /// <summary>
    /// Where a flow to buy hard currency started; sent with each step of its payment funnel.
    /// </summary>
    public class BuyHardCurrencyFlowTrackingData
    {
        public readonly string Source;

        public BuyHardCurrencyFlowTrackingData(string source)
        {
            Source = source;
        }

        public override string ToString()
        {
            return Source;
        }
    }
}
