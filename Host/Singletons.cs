using UnityEngine;
using static Host.Kit;

namespace Host
{
    // The objects kept by DontDestroyOnLoad (TimeGetter, MusicManager, HeroPool, BossPool,
    // ZhuangBeiPool, ChongWuPool), built once with their data, before they are first needed.
    public static class Singletons
    {
        // Where TimeGetter asks the time: the TIME_URL setting, else the TimeServer's default.
        public static string TimeUrl
        {
            get { return System.Environment.GetEnvironmentVariable("TIME_URL") is string s && s != "" ? s : "http://127.0.0.1:18180/"; }
        }

        public static void BuildOnce()
        {
            if (TimeGetter.Instance != null) return;
            Add<TimeGetter>(Obj("TimeGetter"), "timeUrl", TimeUrl);
            Add<MusicManager>(Obj("MusicManager"));
            // The gear pool first: heroes and bosses refer to its gear and relics.
            ZhuangBeiPool zhuangBeiPool = ZhuangBeiData.Build();
            HeroData.Build();
            BossData.Build(zhuangBeiPool);
            ChongWuData.Build();
        }
    }
}
