namespace JellyPhysics
{
    /// <summary>
    /// A game service. The start calls Start once, OnApplicationPause on each pause and resume and
    /// Cleanup at quit; each does nothing unless the service overrides it.
    /// </summary>
    public abstract class AbstractService
    {
        public virtual void Start()
        {
        }

        public virtual void Cleanup(bool triggeredManually)
        {
        }

        public virtual void OnApplicationPause(bool paused)
        {
        }
    }
}
