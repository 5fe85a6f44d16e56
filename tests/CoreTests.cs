/*
 * Unit tests for small core types that need no project: the state behaviour's hide callback, the
 * ExpectedScenes queue of scene requests with their parameters and push-complete callbacks, and
 * ConfigContainer's lookup by type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace JellyPhysics.Tests
{
    public class CoreTests
    {
        [Fact]
        public void OnHiddenStateBehaviourCallsOnHideWhenItsStateIsEntered()
        {
            var behaviour = new OnHiddenStateBehaviour();
            // Entering the state before OnHide is set must not throw, and that entry is not
            // counted later.
            behaviour.OnStateEnter(new Animator(), new AnimatorStateInfo(), 0);
            int hidden = 0;
            behaviour.OnHide = () => hidden++;
            behaviour.OnStateEnter(new Animator(), new AnimatorStateInfo(), 0);
            Assert.Equal(1, hidden);
        }

        [Fact]
        public void ExpectedScenesQueuesMergesAndPopsInOrder()
        {
            var scenes = new ExpectedScenes();
            var first = new object();
            string calls = string.Empty;
            scenes.Add("map", first, () => calls += "a");
            scenes.Add("map", "second", null);
            // Adding the same scene with the same parameter as the first request merges into it.
            // Its callbacks chain, so the pop below runs a then b, and map keeps two copies, not
            // three.
            scenes.Add("map", first, () => calls += "b");
            scenes.Add("shop", null, null);
            // Count is per scene name: map and shop.
            Assert.Equal(2, scenes.Count);
            Assert.Equal(2, scenes.CachedSceneCopyCount("map"));
            Assert.Equal(0, scenes.CachedSceneCopyCount("none"));
            Assert.Equal("map; shop; ", scenes.ToString());

            // Pops for a scene come out in the order they were added; once none remain, the pop
            // gives an empty result.
            SceneInfo popped = scenes.PopSceneInfoFor("map").Value;
            Assert.Same(first, popped.Param);
            popped.OnPushComplete();
            Assert.Equal("ab", calls);
            Assert.Equal("second", scenes.PopSceneInfoFor("map").Value.Param);
            Assert.False(scenes.Has("map"));
            Assert.False(scenes.PopSceneInfoFor("map").HasValue);

            using (var log = new LogCapture())
            {
                // Print warns for each scene still queued; map has been popped empty, so only shop
                // appears.
                scenes.Print();
                Assert.True(log.Has("Warning: shop"));
                Assert.False(log.Has("map"));
            }
            scenes.Cleanup();
            Assert.True(scenes.IsEmpty);
        }

        [Fact]
        public void ConfigContainerMatchesOnlyTheExactType()
        {
            var stored = new List<string> { "x" };
            // Lookup is by exact type key, so a stored List<string> is found neither as
            // IEnumerable<string> nor as object.
            var container = new ConfigContainer(new Dictionary<Type, object> { { typeof(List<string>), stored } }, string.Empty);
            Assert.Same(stored, container.Get<List<string>>().Value);
            Assert.False(container.Get<IEnumerable<string>>().HasValue);
            Assert.False(container.Get<object>().HasValue);
            Assert.False(new ConfigContainer().Get<List<string>>().HasValue);
        }
    }
}
