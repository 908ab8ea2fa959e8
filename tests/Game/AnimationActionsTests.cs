/*
 * Checks that AnimationActions dispatches an animation event by exact, case-sensitive name. Slots
 * 0, 3 and 4 are named "Jump", slot 2 is "jump", slot 1 stays null, and slot 3's event is then
 * nulled. Sending "Jump" must fire only slots 0 and 4.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Tests.Game
{
    public class AnimationActionsTests
    {
        [Fact]
        public void AnAnimationEventFiresEveryActionWithExactlyThatNameSkippingNullOnes()
        {
            EngineHost.Reset();
            var actions = new GameObject("Pet").AddComponent<AnimationActions>();
            var fired = new List<int>();
            var names = new[] { "Jump", null, "jump", "Jump", "Jump" };
            actions.events = new AnimationAction[names.Length];
            for (int i = 0; i < names.Length; i++)
            {
                // The loop index is copied on each pass so that each listener records its own slot
                // and not the final value of i.
                int index = i;
                if (names[i] == null) continue;
                actions.events[i] = new AnimationAction { name = names[i] };
                actions.events[i].actionEvent.AddListener(() => fired.Add(index));
            }
            actions.events[3].actionEvent = null;

            actions.gameObject.SendMessage("InvokeAnimationAction", "Jump");

            Assert.Equal(new[] { 0, 4 }, fired);
        }
    }
}
