using System;

namespace JellyPhysics
{
    /// <summary>
    /// One pending opening of a scene: its parameters and what to call once it is pushed.
    /// </summary>
    public class SceneInfo
    {
        public readonly object Param;
        public Action OnPushComplete;

        public SceneInfo(object param, Action onPushComplete)
        {
            Param = param;
            OnPushComplete = onPushComplete;
        }
    }
}
