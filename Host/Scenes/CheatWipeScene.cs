using System;
using UnityEngine;
using static Host.Kit;

namespace Host
{
    // Level_ZuoBi, the cheat wipe: ZuoBi deletes every save as it starts.
    public static class CheatWipeScene
    {
        // Animation events of this scene (see AnimationEvents).
        public static readonly (string trigger, Type type, string method, float delay)[] Events = { };

        public static void Build()
        {
            Make<ZuoBi>("ZuoBi", Obj("Canvas"));
        }
    }
}
