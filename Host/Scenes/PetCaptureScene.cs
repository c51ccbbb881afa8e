using System;
using UnityEngine;
using static Host.Kit;

namespace Host
{
    // Level_ChongWu, the pet capture.
    public static class PetCaptureScene
    {
        // Animation events of this scene (see AnimationEvents).
        public static readonly (string trigger, Type type, string method, float delay)[] Events = { };

        public static void Build()
        {
        }
    }
}
