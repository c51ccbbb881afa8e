using System;
using UnityEngine;
using static Host.Kit;

namespace Host
{
    // Level_01, the battle scene.
    public static class BattleScene
    {
        // Animation events of this scene (see AnimationEvents).
        public static readonly (string trigger, Type type, string method, float delay)[] Events = { };

        public static void Build()
        {
        }
    }
}
