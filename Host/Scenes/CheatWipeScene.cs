using UnityEngine;
using static Host.Kit;

namespace Host
{
    // Level_ZuoBi, the cheat wipe: ZuoBi deletes every save as it starts.
    public static class CheatWipeScene
    {
        public static void Build()
        {
            Make<ZuoBi>("ZuoBi", Obj("Canvas"));
        }
    }
}
