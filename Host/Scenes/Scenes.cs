/*
 * Fills Engine.Scenes, mapping each scene name the game loads to the method that builds that
 * scene, and sets a hook that runs after any scene is built.
 */
using UnityEngine;
using UnityEngine.StandIn;

namespace Host
{
    // The scenes the host builds, by the names the code loads.
    public static class Scenes
    {
        /// <summary>
        /// The name under which FirstScene is registered.
        /// </summary>
        public const string First = "Level_ChuangJian";

        public static void Register()
        {
            Engine.Scenes[First] = FirstScene.Build;
            Engine.Scenes["Level_00"] = TitleScene.Build;
            Engine.Scenes["Level_Loading"] = LoadingScene.Build;
            Engine.Scenes["Level_GuanKa"] = MapScene.Build;
            Engine.Scenes["Level_01"] = BattleScene.Build;
            Engine.Scenes["Level_ChongWu"] = PetCaptureScene.Build;
            Engine.Scenes["Level_BaMao"] = HairGameScene.Build;
            Engine.Scenes["Level_ZuoBi"] = CheatWipeScene.Build;
            // Runs for every built scene, whatever its name; the name argument is ignored.
            Engine.SceneBuilt = name => AnimationEvents.OnSceneStart();
        }
    }
}
