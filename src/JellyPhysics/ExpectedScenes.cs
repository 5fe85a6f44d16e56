/*
 * Keeps, per scene name, a first-in-first-out queue of pending entries, each pairing a parameter
 * object with a completion callback. Add either appends an entry or merges the callback into an
 * entry that already holds the same parameter. PopSceneInfoFor hands entries back in insertion
 * order and drops the name once its queue is drained, so Has, Count and IsEmpty only see names
 * that still have entries waiting.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace JellyPhysics
{
    public class ExpectedScenes
    {
        /// <summary>
        /// Queues stored here are never empty for long: Add always enqueues at least one entry, and
        /// PopSceneInfoFor removes the key as soon as the last entry leaves.
        /// </summary>
        private readonly Dictionary<string, Queue<SceneInfo>> _scenes = new Dictionary<string, Queue<SceneInfo>>();

        public int Count
        {
            get
            {
                return _scenes.Count;
            }
        }

        public override string ToString()
        {
            var builder = new StringBuilder();
            foreach(string name in _scenes.Keys)
            {
                builder.AppendFormat("{0}; ", name);
            }
            return builder.ToString();
        }

        public int CachedSceneCopyCount(string name)
        {
            Queue<SceneInfo> infos;
            if(_scenes.TryGetValue(name, out infos))
            {
                return infos.Count;
            }

            return 0;
        }

        public bool IsEmpty
        {
            get
            {
                return _scenes.Count < 1;
            }
        }

        public void Print()
        {
            foreach(string name in _scenes.Keys)
            {
                UnityEngine.Debug.LogWarning(name);
            }
        }

        public void Cleanup()
        {
            _scenes.Clear();
        }

        public bool Has(string name)
        {
            return _scenes.ContainsKey(name);
        }

        public void Add(string name, object param, Action onPushComplete)
        {
            Queue<SceneInfo> infos;
            if(_scenes.TryGetValue(name, out infos))
            {
                // Check if param already present
                bool hasParam = false;
                // The queue is rebuilt rather than edited in place. Parameters are compared by
                // reference, so an equal but distinct object counts as new and gets its own entry
                // at the back. A matched entry keeps its position.
                var newQueue = new Queue<SceneInfo>(infos.Count + 1);
                foreach(SceneInfo info in infos)
                {
                    if(info.Param == param)
                    {
                        // Both callbacks now belong to that entry, and the combined delegate is
                        // carried into the copy enqueued below.
                        info.OnPushComplete += onPushComplete;
                        hasParam = true;
                    }
                    newQueue.Enqueue(new SceneInfo(info.Param, info.OnPushComplete));
                }
                if(!hasParam)
                {
                    newQueue.Enqueue(new SceneInfo(param, onPushComplete));
                }
                _scenes[name] = newQueue;
            }
            else
            {
                infos = new Queue<SceneInfo>();
                infos.Enqueue(new SceneInfo(param, onPushComplete));
                _scenes[name] = infos;
            }
        }

        public Option<SceneInfo> PopSceneInfoFor(string name)
        {
            SceneInfo info = null;
            Queue<SceneInfo> infos;
            if(_scenes.TryGetValue(name, out infos))
            {
                if(infos.Count > 0)
                {
                    info =  infos.Dequeue();
                }
                
                if(infos.Count < 1)
                {
                    // Removing the name here keeps Has false and Count accurate once every entry
                    // for it has been taken.
                    _scenes.Remove(name);
                }
                else
                {
                    _scenes[name] = infos;
                }
                if (info == null)
                {
                    return Option.None;
                }

                // The dequeued entry converts implicitly to a filled Option. A name that was never
                // added gives None.
                return info;
            }

            return Option.None;
        }
    }
}
