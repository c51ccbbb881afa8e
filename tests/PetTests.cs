/*
 * Drives the pet features through a scripted game session and checks the player data, the pet pool
 * and the on-screen text after each step. Helpers put a named level-50 player on the map, open the
 * bush capture, and tap against the moving pointer, and each test then builds on that state. The
 * pool is reached as one shared instance, so pets caught in a test stay in it until a save wipe or
 * a reload. Scene loads and Run waits must come before any lookup of objects in that scene.
 */
using System;
using System.Globalization;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;
using static Host.Kit;

namespace Tests
{
    // Pet capture, the pet den, fusion and release, the hair game, the cheat wipe; then the rules
    // these rest on.
    public class PetTests : GameTest
    {
        private static ChongWuPool Pool
        {
            get { return ChongWuPool.Instens; }
        }

        // ChongWuData: two pets an element (element e at 2e, 2e+1); 4 火蜥蜴 and 6 水史莱姆 fuse
        // into 14 冰火龙.
        private static ChongWuClass Pet(int i)
        {
            // Indexes the pool's full pet list, so the index alone decides which pet a test uses.
            return Pool.SuoYouChongWu[i];
        }

        private static ChongWuClass_GaoJi Dragon
        {
            // The cast succeeds only if pool entry 14 is a ChongWuClass_GaoJi; otherwise every
            // fusion test fails here with an invalid cast.
            get { return (ChongWuClass_GaoJi)Pet(14); }
        }

        // A named player past stage 49 (pets open), on the map.
        private void Map()
        {
            PlayerData.GetInstance().SetPlayerName("勇者");
            // Level 50 is past stage 49, so the pet buttons and the bush are open.
            P.SetLevel(50);
            Start();
            Run("wait 0.1");
            // Reloading the map after Start puts the map's objects in the scene before any test
            // looks them up.
            Engine.LoadSceneNow("Level_GuanKa");
            Run("wait 0.1");
        }

        // The capture from the map's pet bush, up to the moment the pointer moves.
        private HRController Capture()
        {
            Map();
            // Ten feed is given before pressing the bush.
            P.AddSiLiao(10);
            Run("press CaoCong", "press ZhuaBu_Button", "wait 2.3");
            // The first capture shows the tutorial hint; it must be dismissed before the pointer
            // starts.
            Assert.True(Shown("XinShouTiShi"));
            Run("press Realy_Button", "wait 3.2");
            Assert.False(Shown("XinShouTiShi"));
            return Find<HRController>("ZhuaBuUI");
        }

        // Taps when the pointer is near the target's centre (inside), or far from it.
        private void Tap(bool inside)
        {
            // Polls for up to 300 frames of 0.0333 s, about 10 s; if the condition never holds, it
            // returns without tapping and the caller's asserts catch that.
            for (int i = 0; i < 300; i++)
            {
                float x = ((RectTransform)Engine.Lookup("ZhiZhen", false).transform).anchorMin.x;
                RectTransform zone = (RectTransform)Engine.Lookup("MuBiao", false).transform;
                // With the target spanning 0.4 to 0.6, the centre is 0.5 and the width is 0.2, so
                // an inside tap needs the pointer within 0.03 of 0.5 and an outside tap needs it
                // more than 0.2 away.
                float centre = (zone.anchorMin.x + zone.anchorMax.x) / 2, width = zone.anchorMax.x - zone.anchorMin.x;
                if (inside ? Math.Abs(x - centre) < width * 0.15f : Math.Abs(x - centre) > width)
                {
                    Run("mouse down");
                    return;
                }
                Run("wait 0.0333");
            }
        }

        private ChongWuManager Manager
        {
            get { return Find<ChongWuManager>("ChongWuManager"); }
        }

        [Fact]
        public void AGoodRunCatchesThePetAndGoesBackToTheMapWithItListed()
        {
            HRController hr = Capture();
            ChongWuClass pet = Get<ChongWuClass>(Manager, "chongWu");
            while (hr.ChengGongLv() < 100 && Shown("ZhuaBuUI")) Tap(true);
            Run("wait 40");
            Assert.Contains("[提示] 恭喜获得 " + pet.ChongWuName[0], Output);
            Assert.Equal("Level_GuanKa", Engine.SceneName);
            // A first catch gives promotion 1, and a success leaves the failure count at 0.
            Assert.Equal(1, pet.JinJie);
            Assert.Equal(0, P.ChongWuShiBai);
            Assert.Equal("1", Text("chongWuShuText"));
        }

        [Fact]
        public void EachMissCostsAHeartAndTheThirdEndsTheRunAsAFailureThatCounts()
        {
            HRController hr = Capture();
            Tap(false);
            // Three hearts at the start, so one miss leaves 2 and empties the heart in slot Xin_2.
            Assert.Equal(2, Get<int>(hr, "chongWuXin"));
            Assert.Equal("空心", Find<Image>("Xin_2").sprite.name);
            Tap(false);
            Tap(false);
            // The third miss closes the capture UI at once, before the 12 s wait for the escape
            // message.
            Assert.False(Shown("ZhuaBuUI"));
            Assert.EndsWith("空心 空心 空心", Text("ZhiZhen_Text"));
            Run("wait 12");
            Assert.Contains("[提示] 很遗憾，宠物逃走了", Output);
            Assert.Equal(1, P.ChongWuShiBai);
            Assert.Equal("Level_GuanKa", Engine.SceneName);
            Assert.Equal(0, Pool.YiYouShuLiang);

            // A fresh capture reads the saved failure count, so the earlier failure feeds into the
            // next chance.
            P.AddSiLiao(10);
            Run("press CaoCong", "press ZhuaBu_Button", "wait 0.2");
            Assert.Equal(1, Get<int>(Manager, "shiBaiCiShu"));
        }

        // Pets are saved under the player's key, so the player is loaded before the pool reads them.
        [Fact]
        public void CaughtPetsAreKeptForThePlayerAcrossANewStart()
        {
            Map();
            Pool.ZhuBuChengGong(Pet(6));
            // Clearing the cached name and re-initialising forces the player to be read back from
            // storage, so the pet data must come from the save and not from memory.
            Engine.Reset();
            Set(PlayerData.GetInstance(), "playerName", "");
            PlayerDataModel.Init();
            Start();
            Run("wait 0.1");
            Assert.Equal(1, Pet(6).JinJie);
            Assert.Equal(1, Pool.YiYouShuLiang);
        }

        // Chance = ((rate - 50) * 2 + failures * 10)%, and only a rate over 50 can catch.
        [Theory]
        [InlineData(50, 9, false)]
        [InlineData(75, 5, true)]
        public void CaptureNeedsARateOver50AndEachPastFailureAddsTenPoints(int rate, int failures, bool caught)
        {
            HRController hr = Capture();
            // Setting the failure count and HP directly skips the tapping and fixes the chance.
            Set(Manager, "shiBaiCiShu", failures);
            // Integer math: with a max of 200 and rate 75, HP is set to 150.
            Set(hr, "chongWuHP", Get<int>(hr, "chongWuHP_Max") * rate / 100);
            Run("wait 43");
            Assert.Equal(caught ? 0 : 1, P.ChongWuShiBai);
            Assert.Equal(caught ? 1 : 0, Pool.YiYouShuLiang);
        }

        [Fact]
        public void CatchingAnOwnedPetPromotesItUpToTenThenItLeavesTheBush()
        {
            Map();
            // The first call catches the pet at promotion 1; the next nine raise it to 10; the
            // eleventh is ignored.
            for (int i = 0; i < 11; i++) Pool.ZhuBuChengGong(Pet(0));
            Assert.Equal(10, Pet(0).JinJie);
            Assert.DoesNotContain(Pet(0), Pool.KeZhuaChongWu);
            // Once the pet is at 10, the bush list drops it and is one shorter.
            Assert.Equal(13, Pool.KeZhuaChongWu.Count);
        }

        [Fact]
        public void TheDenLevelsEvolvesAndCarriesAPetThatTheBattleBadgeShows()
        {
            Map();
            // The pet button stays hidden until a pet is owned; the map is reloaded below so the
            // button appears.
            Assert.False(Shown("ChongWu_Button"));
            Pool.ZhuBuChengGong(Pet(6));
            P.AddJingYan(1000); P.AddMuChai(500); P.AddKuangShi(500); P.AddSiLiao(5);
            Engine.LoadSceneNow("Level_GuanKa");
            // Element 3 holds pets 6 and 7, since element e sits at 2e and 2e+1, so pet 6 is
            // selected.
            Run("wait 0.1", "press ChongWu_Button", "click ChongWuUI XuanZeShuXing 3");
            Assert.Equal("水史莱姆", Text("ChongWuUI/chongWuNameText"));
            // Four level-ups take the pet from level 1 to the cap of 5.
            for (int i = 0; i < 4; i++) Run("press ChongWuUI/shengJiButton");
            Assert.Equal("等级:5/5", Text("ChongWuUI/chongWuLevelText"));
            Run("press ChongWuUI/jinHuaButton", "press ChongWuUI/xieDaiButton");
            Assert.Equal("强壮的水史莱姆", Text("ChongWuUI/chongWuNameText"));
            Assert.Same(Pet(6), Pool.XieDaiChongWu);
            Run("press ChongWuUI/wenHaoButton", "click ChongWuShuoMing AddYeMian");
            Assert.Equal("2/3", Text("JiaoXue_YeShu"));

            // Loading the battle scene at load level 1 shows the carried pet's badge with its
            // level.
            P.LoadLevel_Int = 1;
            P.SaveLoadLevel();
            Engine.LoadSceneNow("Level_Loading");
            Run("wait 0.1");
            Assert.Equal("等级:5", Text("ChongWuZhanDou/chongWuLevelText"));
        }

        // Level n costs needEXP*n*n EXP and needMuCai*n wood and ore; the cap is 5 per form.
        // Evolving costs feed and gems times the form; a short player pays nothing.
        [Fact]
        public void LevelAndEvolveCostsGrowAndStopAtTheCaps()
        {
            Map();
            ChongWuClass pet = Pet(6);
            Pool.ZhuBuChengGong(pet);
            P.AddJingYan(1000); P.AddMuChai(500); P.AddKuangShi(500);
            Set(pet, "level", 3);
            // At level 3, 90 = 10·3·3 EXP and 30 = 10·3 wood and ore, so needEXP and needMuCai are
            // both 10 for this pet.
            Assert.Equal((90L, 30L, 30L), (pet.NeedEXP, pet.NeedMuCai, pet.NeedKuangShi));
            Assert.True(pet.LevelUp());
            // 1000 − 90 = 910 EXP and 500 − 30 = 470 wood and ore.
            Assert.Equal((910L, 470L, 470L), (P.EXP, P.MuCaiShuLiang, P.KuangShiShuLiang));
            Assert.True(pet.LevelUp());
            // After level 5, a third LevelUp returns false because 5 is the first form's cap.
            Assert.False(pet.LevelUp());
            Assert.Equal(5, pet.Level);

            // Leaves exactly 1 gem, too few to evolve.
            P.RemoveZuanShi(P.BaoShi - 1);
            P.AddSiLiao(20);
            Assert.False(pet.JinHuaUp());
            // The refused evolve takes no feed.
            Assert.Equal(20, P.ChongWuSiLiao);
            P.AddZuanShi(10);
            Assert.True(pet.JinHuaUp());
            // With 11 gems, evolving costs 5 feed and 2 gems (20 → 15, 11 → 9); form 2 doubles the
            // next cost to 10 and 4 and raises the level cap to 10.
            Assert.Equal((15, 9, 10, 4), (P.ChongWuSiLiao, P.BaoShi, pet.NeedSiLiao, pet.NeedZuanShi));
            Assert.Equal(10, pet.LevelMax);
            Set(pet, "jinHua", 2);
            // Form 2 is the last, so evolving is refused whatever the player holds.
            Assert.False(pet.JinHuaUp());
        }

        // One pet is carried; its bonuses reach the heroes' stats, and every owned pet adds HP.
        [Fact]
        public void OnePetIsCarriedAndItsBonusesReachTheHeroes()
        {
            Map();
            Heros hero = HeroPool.Instens.SuoYouHero[0];
            float baoJi = hero.BaoJi;
            long hp = hero.HpMax;
            Pool.ZhuBuChengGong(Pet(0));
            Pool.ZhuBuChengGong(Pet(1));
            // Every owned pet adds its HPUp to the hero's max HP even when it is not carried.
            Assert.Equal(hp + Pet(0).HPUp + Pet(1).HPUp, hero.HpMax);
            Pet(0).XieDaiChongWu();
            // Carrying pet 1 drops pet 0, because only one pet is carried at a time.
            Pet(1).XieDaiChongWu();
            Assert.Equal(0, Pet(0).XieDai);
            Assert.Same(Pet(1), Pool.XieDaiChongWu);
            // Crit is scaled by (1 + BaoJiUp) and compared to 5 places to allow float rounding.
            Assert.Equal(baoJi * (1 + Pet(1).BaoJiUp), hero.BaoJi, 5);
            Pet(1).BuXieDai();
            Assert.Null(Pool.XieDaiChongWu);
            Assert.Equal(baoJi, hero.BaoJi, 5);
        }

        private void Full(ChongWuClass pet)
        {
            Pool.ZhuBuChengGong(pet);
            // Form 2 and level 15 are written directly, skipping the costs, to reach the state
            // fusion requires.
            Set(pet, "jinHua", 2);
            Set(pet, "level", 15);
        }

        [Fact]
        public void FusingTwoFullPetsMakesTheDragonAndReleasingItRefundsTheCost()
        {
            Map();
            Full(Pet(4));
            Full(Pet(6));
            P.AddJinHuaShi(ShuXing.Huo, 10);
            long sum = Pet(4).DamageUp + Pet(6).DamageUp;
            Run("click MainCamera OpenCloseUI HeChengManager", "press GaoJiChongWu_0");
            Assert.Equal("冰火龙", Text("HeChengUI/chongWuNameText"));
            Run("press HeCheng_Button");
            Assert.True(Shown("HeChengTiShi"));
            Run("press HeChengTiShi/QueDing");
            // The fusion uses all 10 fire stones and leaves 70 gems, and the fusion count becomes
            // 1.
            Assert.Equal((70, 0, 1), (P.BaoShi, P.JinHuaShi(ShuXing.Huo), Pool.HeChengCiShu));
            Assert.Equal(1, Dragon.JinJie);
            Assert.Equal(new ChongWuClass[] { Dragon }, Pool.YiZhuaChongWu[ShuXing.Huo]);
            // The fused source pets go back to unowned, level 1, form 0.
            Assert.Equal((0, 1, 0), (Pet(4).JinJie, Pet(4).Level, Pet(4).JinHua));
            float rate = Get<float>(Find<HeChengManager>("HeChengManager"), "jiChengLv");
            Assert.InRange(rate, 0.1f, 0.15f);
            // The dragon's base damage is the sum of the two sources' damage scaled by the random
            // inherit rate; with a sum of 1000 and a rate of 0.12, it is 120.
            Assert.Equal((long)(sum * rate), Dragon.DamageUpJiChu);
            // A rate of 0.1234 shows as 继承率:12.34%.
            Assert.Equal("继承率:" + (rate * 100).ToString("0.00") + "%", Text("jiChengText"));
            Run("wait 2.1", "click HeChengChengGongUI CloseJieMian");
            Assert.False(Shown("HeChengChengGongUI"));

            // Promotion 2 is set before release, and the refund is checked at that promotion.
            Set(Dragon, "jinJie", 2);
            Run("press GaoJiChongWu_0", "press FangSheng_Button", "press FangShengTiShi/QueDing", "wait 0.3");
            // At promotion 2 the release returns 60 gems (70 → 130) and 20 fire stones (0 → 20),
            // twice the 10 stones the fusion took.
            Assert.Equal((130, 20), (P.BaoShi, P.JinHuaShi(ShuXing.Huo)));
            Assert.Equal(0, Dragon.JinJie);
            Assert.DoesNotContain(Dragon, Pool.YiZhuaChongWu[ShuXing.Huo]);
            Assert.Contains("[提示] 放生成功，返回60钻石，20火之石", Output);
        }

        [Fact]
        public void FusionIsRefusedUntilThePetsAreFullPaidForAndNotCarriedAndFullPromotionSkipsTheQuestion()
        {
            Map();
            Full(Pet(4));
            Pool.ZhuBuChengGong(Pet(6));
            Run("click MainCamera OpenCloseUI HeChengManager", "press GaoJiChongWu_0", "press HeCheng_Button");
            // The first check is that both pets have full form and level; pet 6 is only caught
            // here.
            Assert.Contains("[提示] 需要的宠物进化和等级未满！！", Output);
            // Fusion and release go only through their prompts.
            Run("click HeChengManager QueRenHeCheng", "press HeChengTiShi/QueDing", "click HeChengManager FangSheng");
            // Run does not call the fusion or release handlers directly and reports the button
            // that owns each one.
            Assert.Contains("QueRenHeCheng is a button's: press Canvas/HeChengManager/HeChengTiShi/QueDing", Output);
            Assert.Contains("HeChengTiShi/QueDing is hidden", Output);
            Assert.Contains("FangSheng is a button's: press Canvas/HeChengManager/FangShengTiShi/QueDing", Output);
            Full(Pet(6));
            Run("press HeCheng_Button");
            // With both pets full but no fire stones, the cost check refuses next.
            Assert.Contains("[提示] 钻石或进化石不足！！", Output);
            P.AddJinHuaShi(ShuXing.Huo, 10);
            Pet(6).XieDaiChongWu();
            Run("press HeCheng_Button");
            // A carried source pet blocks fusion even when the cost is met, and no dragon is made.
            Assert.Contains("[提示] 请取消携带被合成的宠物！", Output);
            Assert.Equal(0, Dragon.JinJie);

            Pet(6).BuXieDai();
            Set(Pet(4), "jinJie", 10);
            Set(Pet(6), "jinJie", 10);
            Run("press HeCheng_Button");
            // When both sources are at promotion 10, fusion skips the confirm prompt and makes the
            // dragon at once.
            Assert.False(Shown("HeChengTiShi"));
            Assert.Equal(1, Dragon.JinJie);
        }

        private void HairGame()
        {
            Map();
            // The hair game is entered from the main camera and runs in its own scene.
            Run("click MainCamera JinRuBaMao", "wait 0.1");
            Assert.Equal("Level_BaMao", Engine.SceneName);
        }

        [Fact]
        public void ARoundOfTheHairGamePaysFiveGemsAPulledHairAndShowsTheResult()
        {
            HairGame();
            // The hair's HP sets how many pulls it takes to come out; the gem count is taken first
            // so the reward can be measured.
            int gems = P.BaoShi, hp = Get<int>(Find<TouFaClass>("TouFa_0"), "touFaHP");
            Run("press KaiShi_Button");
            // Let go in place before a part comes off: the head springs back as the hair does.
            Run("down TouFa_1", "wait 0.5", "up TouFa_1");
            // A short hold plays the pull animation and then the release animation, with no part
            // taken.
            Assert.Equal(new[] { "Tou_Ba", "Tou_SongKai" }, Find<Animator>("Tou").triggers);
            // Each part plucked springs the hair back; it is pressed again until it comes out.
            for (int i = 0; i < hp; i++) Run("down TouFa_0", "wait 4.5", "up TouFa_0");
            Assert.False(Shown("TouFa_0"));
            // Only one hair is pulled out, so the round pays 5 gems.
            Assert.Equal(gems + 5, P.BaoShi);
            Run("wait 60");
            Assert.Contains("[提示] 时间到！！", Output);
            Assert.True(Shown("JieSuanUI"));
            // The result shows the pull count as hp and one success.
            Assert.Equal((hp.ToString(), "1"), (Text("baMaoCiShuText"), Text("baMaoChengGongText")));
            Run("press FanHui_Button", "wait 0.1");
            Assert.Equal("Level_GuanKa", Engine.SceneName);
        }

        // A hair is pulled only while the 60 s round runs and while it is held; letting go or
        // sliding off stops it.
        [Fact]
        public void HairsArePulledOnlyInTheRoundAndWhileHeld()
        {
            HairGame();
            TouManager tou = Find<TouManager>("Tou");
            // Holding a hair before the start button is pressed pulls nothing.
            Run("down TouFa_0", "wait 5");
            Assert.Equal(0, tou.BaDuanCiShu);
            // A 0.5 s hold then letting go, or sliding off with exit, breaks nothing.
            Run("press KaiShi_Button", "down TouFa_1", "wait 0.5", "up TouFa_1", "down TouFa_2", "wait 0.5", "exit TouFa_2", "wait 5");
            Assert.Equal(0, tou.BaDuanCiShu);
            // Waits until the round timer reads 59.5; the invariant culture keeps the decimal
            // point.
            Run("wait " + (59.5f - Get<float>(tou, "daoJiShi")).ToString(CultureInfo.InvariantCulture));
            Assert.True(tou.IsStart);
            Run("wait 1");
            // Half a second past 60 the round has stopped, but the results panel appears only
            // after a further delay.
            Assert.False(tou.IsStart);
            Assert.False(Shown("JieSuanUI"));
            Run("wait 2");
            Assert.True(Shown("JieSuanUI"));
        }

        [Fact]
        public void APetPromotionOverTenInTheSaveWipesEverySave()
        {
            PlayerData.GetInstance().SetPlayerName("勇者");
            P.SetLevel(50);
            // The unlock value is written directly so the pet load runs on start.
            ObscuredPrefs.SetInt("JieSuoNeiRong_Key", 3);
            // An edited save of the old, plain-named kind; the pet's Load moves it under its own key.
            ES2.Save(11, "水史莱姆_JinJieKey");
            Start();
            Run("wait 0.1");
            Engine.LoadSceneNow("Level_GuanKa");
            Run("wait 0.1");
            Assert.Equal("Level_ZuoBi", Engine.SceneName);
            // The wipe clears the stored player name along with the other saves.
            Assert.Equal("", ObscuredPrefs.GetString("PlayerName_NewKey", ""));

            Engine.Reset();
            PlayerDataModel.Init();
            Start();
            Run("wait 0.1");
            // After the wipe, a restart goes to character creation with stage 1 and no pets.
            Assert.Equal("Level_ChuangJian", Engine.SceneName);
            Assert.Equal(1, P.GuanKaLevel);
            Assert.Equal(0, Pool.YiYouShuLiang);
        }

        [Fact]
        public void ADailyBushCountOverTwentyInTheSaveWipesEverySave()
        {
            Map();
            Run("wait 2");
            Engine.LoadSceneNow("Level_GuanKa");
            Run("wait 0.1");
            // Today's catches set past the cap and saved by the bush itself.
            ShuaChongWuDian dian = Find<ShuaChongWuDian>("ShuaChongWuDian");
            Set(dian, "zhuaCiShu", 20);
            // Setting the count to 20 and adding one makes 21, over the daily cap of 20, and the
            // bush saves it itself.
            dian.AddCiShu();
            Engine.LoadSceneNow("Level_GuanKa");
            Run("wait 0.1");
            Assert.Equal("Level_ZuoBi", Engine.SceneName);
            // The stage key is gone after the wipe, so the read falls back to its default of −1.
            Assert.Equal(-1, ObscuredPrefs.GetInt("GuanKaLevel_Key", -1));
        }
    }
}
