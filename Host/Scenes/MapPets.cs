using System;
using UnityEngine;
using static Host.Kit;

namespace Host
{
    // The pet panels of the map (Level_GuanKa): the pet den, fusion and their pages.
    public static class MapPets
    {
        // Animation events of these panels (see AnimationEvents).
        public static readonly (string trigger, Type type, string method, float delay)[] Events = { };

        public static void Build(GameObject canvas, XuanZeGuanKa xuanZeGuanKa)
        {
        }
    }
}
