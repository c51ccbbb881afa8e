using static Host.Kit;

namespace Host
{
    // Level_Loading: the game's loader, which goes on to the map or the battle.
    public static class LoadingScene
    {
        public static void Build()
        {
            Make<JiaZaiManager>("JiaZai", Obj("Canvas"));
        }
    }
}
