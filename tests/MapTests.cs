/*
 * Exercises the map scene, Level_GuanKa, and the rules behind its panels. OnMap writes the test's
 * saves, rebuilds the data model and starts the game. It then pins TimeGetter to a chosen time
 * with no server involved and loads the map. Clock moves that time and Back rebuilds the map,
 * which is how the tests reach the day-based resets. Buttons are pressed by name or path through
 * Run, and payment callbacks are called directly on XuanZeGuanKa.Instens. The expected numbers
 * follow from a new player's start of 100 gems and empty stores.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;
using static Host.Kit;

namespace Tests
{
    // The map (Level_GuanKa) and its panels; then the rules they rest on.
    public class MapTests : GameTest
    {
        /// <summary>
        /// A shortcut to the map controller, whose payment callbacks some tests call directly
        /// rather than through a button.
        /// </summary>
        private static XuanZeGuanKa X
        {
            get { return XuanZeGuanKa.Instens; }
        }

        // A local time of day in June 2026, in the clock's milliseconds.
        private static long At(int day, int hour)
        {
            // The Local kind makes the day and hour match the machine's local midnight and morning
            // boundaries that the tests cross.
            return new DateTimeOffset(new DateTime(2026, 6, day, hour, 0, 0, DateTimeKind.Local)).ToUnixTimeMilliseconds();
        }

        // A named player on the map with the clock at `now` (no time server); `saves` sets the
        // player's saves first.
        private void OnMap(long now = 0, Action saves = null)
        {
            // An unreachable URL, so no server answer ever replaces the time pinned below.
            Environment.SetEnvironmentVariable("TIME_URL", "http://127.0.0.1:1/");
            PlayerData.GetInstance().SetPlayerName("勇者");
            // The saves run after the name is set and before Init, so the rebuilt model reads
            // them.
            saves?.Invoke();
            PlayerDataModel.Init();
            ShengMingShuDate.GetIntance().Load();
            Start();
            // The game is started and given a moment first, so TimeGetter exists before its fields
            // are set.
            Run("wait 0.1");
            Set(TimeGetter.Instance, "inited", true);
            // A now of 0 means the default of day 1 at 10:00, so Unix time 0 itself can't be
            // pinned.
            Clock(now == 0 ? At(1, 10) : now);
            // The map loads only after the clock is pinned, so any check made while it builds sees
            // that time.
            Engine.LoadSceneNow("Level_GuanKa");
            Run("wait 0.1");
        }

        private static void Clock(long now)
        {
            // Later map builds and ticks read this value, and it then goes on counting by frame
            // time.
            Set(TimeGetter.Instance, "time", now);
        }

        // The map built again, as when coming back to it.
        private void Back()
        {
            // Reloading the scene runs the map's setup again, which is where these tests see day
            // changes take effect.
            Engine.LoadSceneNow("Level_GuanKa");
            Run("wait 0.1");
        }

        private static bool Interactable(string name)
        {
            return Engine.Lookup(name, false).GetComponent<Button>().interactable;
        }

        [Fact]
        public void HudShowsTheSavesAndWorkersBringWoodAndOreUpToTheStorage()
        {
            // Sets one level each for the lumber and ore sites, one worker in each, and 1058 wood.
            OnMap(saves: () => { P.AddFaMuChangLevel(); P.AddKuangShiChangLevel(); P.AddRenKou_FaMuChang(1); P.AddRenKou_KuangChang(1); P.AddMuChai(1058); });
            // 100 is a new player's gem count; no gems were added.
            Assert.Equal("100", Text("BaoShi_Text"));
            Assert.Equal("3/5", Text("RenKou_Text"));
            Assert.Equal("勇者", Text("NiCheng_Text"));
            Run("wait 3");
            // Wood rises by one every 3 s, going 1058, 1059, 1060. By 6 s the ore site has
            // delivered 1.
            Assert.Equal(1059, P.MuCaiShuLiang);
            Run("wait 3");
            Assert.Equal(1060, P.MuCaiShuLiang);
            Assert.Equal(1, P.KuangShiShuLiang);
            Run("wait 3");
            // At 1060 the wood stops growing and the lumber site's Max marker shows.
            Assert.Equal(1060, P.MuCaiShuLiang);
            Assert.True(Shown("FaMuChang_DiTu/Max"));
        }

        [Fact]
        public void StageButtonOpensTheStageAndLoadingStartsIt()
        {
            OnMap();
            // Stage 2 is still locked, so the command runner refuses its press before stage 1's
            // panel opens.
            Run("press GuanKa_02", "press GuanKa_01");
            Assert.Contains("GuanKa_02 is not interactable", Output);
            Assert.True(Shown("GuanKaUI"));
            Assert.Equal("魔王01(普通)", Text("BossName_Text"));
            Assert.Equal("宝物1-2", Text("JiangLi_1/Name/Name_Text"));
            // Elite difficulty is refused before the first clear. AddGuanKa 1 is invoked on
            // MainCamera and leaves stage 1 chosen.
            Run("press NanDu_1", "click MainCamera AddGuanKa 1");
            Assert.Contains("[提示] 通关一周目后解锁精英难度！", Output);
            Assert.Equal(1, P.LoadLevel_Int);
            // Loading stores the choice under LoadLevel_Key before the scene changes, and that key
            // is what the loading scene reads.
            Run("click MainCamera Loading");
            Assert.Equal("Level_Loading", Engine.SceneName);
            Assert.Equal(1, ObscuredPrefs.GetInt("LoadLevel_Key", 0));
        }

        [Fact]
        public void EliteOpensAfterStage49WhereThePreviousEliteIsCleared()
        {
            OnMap(saves: () => P.SetLevel(50));
            // With stage 50 cleared, stage 2's elite is still refused because stage 1's elite
            // isn't cleared. Stepping back with AddGuanKa -1 opens stage 1's elite.
            Run("press GuanKa_02", "press NanDu_1");
            Assert.Contains("[提示] 请先通关上一关的精英难度！", Output);
            Run("click MainCamera AddGuanKa -1", "press NanDu_1");
            Assert.Equal("魔王01(精英)", Text("BossName_Text"));
            Assert.Equal(1, P.LevelNanDu);
        }

        [Fact]
        public void SiteIsUpgradedAndWorkersGoInAndOut()
        {
            OnMap();
            // The ore site is still locked. The lumber site is raised to level 1, and of the two
            // ZengJia presses only the first gets a worker in, since the site holds one.
            Run("press KuangShiChang_DiTu", "press FaMuChang_DiTu", "press FaMuChang/ShengJi", "press FaMuChang/ZengJia", "press FaMuChang/ZengJia", "wait 0.2");
            Assert.Contains("KuangShiChang_DiTu is not interactable", Output);
            Assert.Contains("[提示] 伐木场等级+1", Output);
            Assert.Contains("[提示] 宿舍人口已上限！！", Output);
            Assert.Equal(1, P.RenKou_FaMuChang);
            Assert.Equal("1/1", Text("FaMuChang/YuanGong_Text"));
            // JianShao takes the worker out again, and the building label keeps level 1.
            Run("press FaMuChang/JianShao");
            Assert.Equal(0, P.RenKou_FaMuChang);
            Assert.Equal("伐木场 等级:1", Text("DiTuJianZhu_Text_1"));
            // Before the first clear the expedition's stage stays 1.
            Run("press ZhaoMu/xuanGuanButton_R");
            Assert.Equal("第1关", Text("ZhaoMu/guanKaText"));
            Assert.DoesNotContain("ZhaoMuManager", Output);
        }

        [Fact]
        public void RelicIsUpgradedAndShowsItsSkillTips()
        {
            // This is exactly relic 1's first upgrade cost in wood and ore, so both stores end at
            // 0, and 20 gems take the count from 100 to 80.
            OnMap(saves: () =>
            {
                for (int i = 0; i < 5; i++) P.AddFaMuChangLevel();
                P.AddKuangShiChangLevel();
                P.AddMuChai(1500);
                P.AddKuangShi(1000);
            });
            Run("click MainCamera OpenCloseUI ShenQiUI", "click ShenQi_1 LevelUpShenQi");
            Assert.Equal(1, ZhuangBeiPool.Instens.ShenQi[0].ShenQiLevel);
            Assert.Equal(0, P.MuCaiShuLiang + P.KuangShiShuLiang);
            Assert.Equal(80, P.BaoShi);
            Assert.Equal("剑之神殿 等级:1", Text("DiTuJianZhu_Text_3"));
            // A relic never upgraded adds no crit.
            Assert.Equal("暴击机率增加：0.0%", Text("ShenQi_2/ShenQi/Mask/ShuXing/BaoJi/Text"));
            // On relic 1 the first skill has no lock label but the second does. Pressing the
            // second shows unlock level 5, and the tip closes by itself within 5.1 s.
            Run("wait 0.1", "press ShenQi_1/JiNeng_2");
            Assert.False(Shown("ShenQi_1/JiNeng_1/JieSuo_Text"));
            Assert.True(Shown("ShenQi_1/JiNeng_2/JieSuo_Text"));
            Assert.Equal("解锁等级：5", Text("ShenQiTiShi/JieSuo_Image/Text"));
            Run("wait 5.1");
            Assert.False(Shown("ShenQiTiShi"));
        }

        [Fact]
        public void GearShowsWhatIsOwnedAndTheForgeRaisesItsCap()
        {
            // This is saved before the map loads, so treasure 1-1 counts as owned. The unowned 1-2
            // shows ???? and no forge button.
            ObscuredPrefs.SetInt("Hero01BaoWu_01_Level_Key", 1);
            OnMap(saves: () => { P.SetLevel(8); P.AddMuChai(100); });
            Run("click MainCamera OpenCloseUI ZhuangBeiUI", "press BaoWu_1_2");
            Assert.Equal("????", Text("ZhuangBeiUI/ShuXing/Name/Name_Text"));
            Assert.False(Shown("QuDuanZao_Button"));
            Run("press BaoWu_1_1", "press QuDuanZao_Button");
            Assert.True(Shown("DuanZao_1_1"));
            Assert.False(Shown("DuanZao_2_1"));
            // Forging costs 30 wood, taking it from 100 to 70, and raises 1-1's cap by 10 to 20.
            Run("press DuanZao_1_1/Button", "wait 0.2");
            Assert.Equal(20, ZhuangBeiPool.Instens.Hero01ZhuangBei[0].LevelMax);
            Assert.Equal(70, P.MuCaiShuLiang);
            Assert.Contains("[提示] 宝物1-1等级上限+10", Output);
        }

        [Fact]
        public void ExpeditionRunsItsTimeAndPaysOnCollection()
        {
            // Stage 3 is cleared and the stores hold exactly the expedition's price of 120 wood
            // and 100 ore, so both end at 0.
            OnMap(saves: () => { P.SetLevel(3); P.AddMuChai(120); P.AddKuangShi(100); });
            // One step right moves the expedition to stage 2, and one more worker makes 7. The
            // trip takes 1 min 54 s, which is 114 s.
            Run("press FaMuChang_DiTu", "press ZhaoMu/xuanGuanButton_R", "press ZhaoMu/xuanZeRenKouButton_R_01");
            Assert.Equal(7, P.RenKou_ZhaoMu);
            Assert.Equal("派遣(耗时：1分54秒)", Text("ZhaoMu/paiQianTimeText"));
            Run("press PaiQian_Button");
            Assert.Equal(1, P.PaiQianZhuangTai);
            Assert.Equal(0, P.MuCaiShuLiang + P.KuangShiShuLiang);
            // At 112 s the trip is still running. At 116 s it has passed 114 s and can be
            // collected.
            Run("wait 112");
            Assert.Equal(1, P.PaiQianZhuangTai);
            Run("wait 4", "press ShouHuo_Button");
            // 12000 = 2 × 2 × 3000, the same product the dispatch test below spells out for stage
            // 49 with a factor of 2.
            Assert.Equal(12000, P.EXP);
            Assert.Equal(1, ZhuangBeiPool.Instens.Hero02ZhuangBei[1].Level);
            Assert.Equal("宝物2-2+1", Text("PaiQianChengGong/ZhuangBei_1/Name/Name_Text"));
            // The reward item closes after 6 s; activeSelf checks that object alone.
            Run("wait 6.1");
            Assert.False(Engine.Lookup("PaiQianChengGong/ZhuangBei_1", false).activeSelf);
            Assert.DoesNotContain("ZhaoMuManager", Output);
        }

        [Fact]
        public void SkinIsBoughtAndWornByTheHeroItBelongsTo()
        {
            OnMap(saves: () => P.SetLevel(11));
            // Stage 11 opens skins. The skin costs all 100 gems, and wearing it sets hero 0's
            // choice to 1 for button 01_02.
            Run("click MainCamera OpenCloseUI PiFuUI", "press PiFuAnNiu01_02", "press PiFu_GouMai", "press PiFu_ZhuangBei");
            Assert.Contains("[提示] 皮肤购买成功！", Output);
            Assert.Equal(0, P.BaoShi);
            Assert.Equal(1, HeroPool.Instens.SuoYouHero[0].PiFuXUanZe);
            Assert.True(Shown("PiFuAnNiu01_02/zhuangBeiE"));
        }

        [Fact]
        public void MysteryShopSellsWithItsOverflowConfirmation()
        {
            OnMap(saves: () => { P.SetLevel(50); P.AddMuChai(100); });
            Assert.True(Shown("ShenMiShop"));
            // The ore pack fits, so it goes through at once: ore goes from 0 to 1000 and stock
            // from 3 to 2. The wood pack would push the 100 wood over the store, so it waits for
            // the overflow confirmation, after which wood stands at 1000. Two buys at 10 gems each
            // take the gems from 100 to 80 and count 2 purchases.
            Run("press ShenMiShop", "press ShangPin_1/GouMai", "press ShangPin_0/GouMai");
            Assert.Equal(1000, P.KuangShiShuLiang);
            Assert.Equal("库存:2", Text("ShangPin_1/kuCunText"));
            Assert.True(Shown("SMShopTiShi"));
            Run("press QueDing_MuCai");
            Assert.Equal(1000, P.MuCaiShuLiang);
            Assert.Equal("库存:2", Text("ShangPin_0/kuCunText"));
            Assert.Equal(80, P.BaoShi);
            Assert.Equal(2, P.HeiShiGouMaiCiShu);
        }

        [Fact]
        public void ThiefChestOpensWithKeys()
        {
            // Chest 3 is hidden. Chest 1 takes 2 of the 3 keys, pays 1 to 30 gems and can't be
            // opened again. Chest 2 is refused because only one key is left.
            OnMap(saves: () => P.AddYaoShi(3));
            Run("click MainCamera OpenCloseUI BaoZangUI");
            Assert.False(Shown("BaoXiang_3"));
            Run("press BaoXiang_1", "press KaiQi_Button");
            Assert.Equal(1, P.DaoZeiYaoShi);
            Assert.InRange(P.BaoShi, 101, 130);
            Assert.False(Interactable("BaoXiang_1"));
            Run("press BaoXiang_2", "press KaiQi_Button", "wait 0.2");
            Assert.Contains("[提示] 盗贼钥匙数量不足！！", Output);
        }

        [Fact]
        public void PetEggIsCrackedOnceADayForGems()
        {
            OnMap(saves: () => P.SetLevel(50));
            int owned = ChongWuPool.Instens.YiYouShuLiang;
            // Cracking the egg costs 60 gems, taking them from 100 to 40. It adds one pet and
            // hides the button for the rest of the day.
            Run("press ChongWuDan", "press ZaDan_Button");
            Assert.Equal(40, P.BaoShi);
            Assert.Equal(owned + 1, ChongWuPool.Instens.YiYouShuLiang);
            Assert.Contains("[提示] 恭喜获得", Output);
            Assert.False(Shown("ZaDan_Button"));
        }

        [Fact]
        public void LifeTreeShowsItsStateAndItsPurchaseIsRefused()
        {
            OnMap();
            Assert.Equal("枯萎的生命之树", Text("ShengMingZhiShu/shengMingShuName"));
            // The purchase goes to billing, which answers unpaid, so the tree stays inactive.
            Run("click MainCamera OpenCloseUI ShengMingZhiShuUI", "press GouMai_ShengMingShu");
            Assert.Contains("billing: shengMingShu not paid", Output);
            Assert.Contains("[提示] 购买失败！", Output);
            Assert.False(ShengMingShuDate.GetIntance().IsJiHuo);
            // Calling the payment-finished callback directly activates the tree as a paid purchase
            // would.
            X.zhiFuShiJieShu();
            Assert.Equal(1, ShengMingShuDate.GetIntance().JiHuoCiShu);
            // 100 + 8900 = 9000 gems, which the two upgrades spend in full.
            P.AddZuanShi(8900);
            // The panel is closed and reopened so that it reads the activated tree.
            Run("click MainCamera OpenCloseUI ShengMingZhiShuUI", "click MainCamera OpenCloseUI ShengMingZhiShuUI", "press ShengJi_Button", "press ShengJiHuangJin_Button");
            Assert.True(ShengMingShuDate.GetIntance().IsHuangJin);
            Assert.Equal(0, P.BaoShi);
            Run("click ShengMingZhiShuUI OpenSheZhi", "press ZiDongShua");
            Assert.False(ShengMingShuDate.GetIntance().IsZiDongShua);
        }

        [Fact]
        public void GemPacksAskTheStoreWhichAnswersUnpaid()
        {
            OnMap();
            Run("click MainCamera OpenCloseUI GouMaiUI");
            // All six gem packs are refused as unpaid, leaving 100 gems with ZhiFuZheZhao hidden.
            for (int i = 1; i <= 6; i++) Run("press ZhiFu_0" + i);
            Assert.Equal(6, Output.Split("[提示] 购买失败！").Length - 1);
            Assert.Equal(100, P.BaoShi);
            Assert.False(Shown("ZhiFuZheZhao"));
            // The credit callback reached by a click changes nothing. Two direct calls of pack 4's
            // credit take the gems from 100 to 74260, after which pack 4 is locked while pack 6 is
            // still offered.
            Run("click MainCamera zhiFuChengGong01");
            Assert.Equal(100, P.BaoShi);
            X.zhiFuChengGong04();
            X.zhiFuChengGong04();
            Run("wait 0.1");
            Assert.Equal(74260, P.BaoShi);
            Assert.False(Interactable("ZhiFu_04"));
            Assert.True(Interactable("ZhiFu_06"));
        }

        [Fact]
        public void CheckInDayIsClaimedAfterItsTask()
        {
            // A task progress of 9 is one short of the 10 the first day needs, so the claim is
            // refused.
            OnMap(saves: () => PlayerPrefs.SetInt("QianDaoJinDu_Key", 9));
            Run("click MainCamera OpenCloseUI QianDaoUI", "press QianDao_1/LingQu_Button");
            Assert.Contains("QianDao_1/LingQu_Button is not interactable", Output);
            PlayerPrefs.SetInt("QianDaoJinDu_Key", 10);
            // Init reads the new progress, and the panel is closed and reopened to show it.
            PlayerDataModel.Init();
            Run("click MainCamera OpenCloseUI QianDaoUI", "click MainCamera OpenCloseUI QianDaoUI", "press QianDao_1/LingQu_Button");
            // The claim gives 10 gems and 1 key, counts day 1 and sets the next target to the
            // coming midnight, within a second.
            Assert.Equal(110, P.BaoShi);
            Assert.Equal(1, P.DaoZeiYaoShi);
            Assert.Equal(1, P.QianDaoTianShu);
            Assert.True(Shown("QianDao_1/yiLingQuGO"));
            Assert.InRange(P.TimeQianDao_MuBiao, At(2, 0), At(2, 0) + 1000);
        }

        [Fact]
        public void HandbookPagesHeroesAndBosses()
        {
            // Hero 1's level is saved, so hero 1 counts as known and shows its name; hero 2 and
            // boss 2 show ？？？.
            ObscuredPrefs.SetInt("Hero01Level_Key", 1);
            OnMap();
            Run("click MainCamera OpenCloseUI TuJianUI");
            Assert.Equal("战士", Text("TuJian_Hero/nameText"));
            Assert.Equal("魔王01", Text("TuJian_Demons/nameText"));
            Run("press TuJian_Hero/button_r", "press TuJian_Demons/button_r", "press Demons_JiNeng");
            Assert.Equal("2/6", Text("TuJian_Hero/dangQianText"));
            Assert.Equal("？？？", Text("TuJian_Hero/nameText"));
            Assert.Equal("？？？", Text("TuJian_Demons/nameText"));
            Assert.True(Shown("TuJianUI/JiNengUI"));
        }

        [Fact]
        public void RenameAndSettingsOnTheMap()
        {
            OnMap(saves: () => P.SetLevel(12));
            // A name containing a space is refused. A valid name updates the HUD and closes the
            // panel.
            Run("click MainCamera OpenCloseUI NiChengUI", "type NiCheng_Input a b", "press NiCheng_QueDing");
            Assert.Contains("[提示] 昵称中不能带有空格！！！", Output);
            Run("type NiCheng_Input 小明", "press NiCheng_QueDing");
            Assert.Equal("小明", Text("NiCheng_Text"));
            Assert.False(Shown("NiChengUI"));
            // The sound button flips JingYin_Key to 1 and back to 0. Rating pays 10 gems, taking
            // them from 100 to 110, and opens a URL.
            Run("click MainCamera OpenCloseUI SheZhiUI", "click YinYue_Button OnClick");
            Assert.Equal(1, ObscuredPrefs.GetInt("JingYin_Key", 0));
            Assert.Equal("声音:关", Text("YinYue_Button/anNiuText"));
            Run("click YinYue_Button OnClick", "press PingLun_Button", "wait 0.5");
            Assert.Equal(0, ObscuredPrefs.GetInt("JingYin_Key", 1));
            Assert.Equal(110, P.BaoShi);
            Assert.Contains("OpenURL: ", Output);
            Assert.False(Shown("PingLunUI"));
            // Escape brings up the exit prompt, and confirming it asks the engine to quit.
            Run("key escape", "press TuiChuTiShi/QueDing_Button");
            Assert.True(Engine.QuitRequested);
        }

        [Fact]
        public void PetFoodIsBoughtAndTheBushSpendsIt()
        {
            OnMap(saves: () => { P.SetLevel(50); P.AddZuanShi(1); });
            // The two feed buys leave 11 feed and 1 of the 101 gems. A catch in the bush costs 10
            // feed, taking it from 11 to 1, and uses one of the day's 5 catches.
            Run("press GouMaiSiLiao_02", "press GouMaiSiLiao_01");
            Assert.Equal(11, P.ChongWuSiLiao);
            Assert.Equal(1, P.BaoShi);
            Assert.Equal(5, Find<ShuaChongWuDian>("ShuaChongWuDian").ZhuaCiShu);
            Run("press CaoCong", "press ZhuaBu_Button");
            Assert.Equal(1, P.ChongWuSiLiao);
            Assert.Equal(4, Find<ShuaChongWuDian>("ShuaChongWuDian").ZhuaCiShu);
        }

        // The bush is placed from stage 50 while catches are left, and again on the first map of a new day.
        [Fact]
        public void TheBushShowsFromStage50UntilTheDaysCatchesAreUsed()
        {
            OnMap();
            Assert.False(Shown("CaoCong"));
            P.SetLevel(50);
            P.AddSiLiao(60);
            // Each round rebuilds the map and tries a catch. Five catches spend 50 of the 60 feed,
            // and on the sixth build the bush is gone, so 10 feed remain.
            for (int i = 0; i < 6; i++)
            {
                Back();
                Run("press CaoCong", "press ZhuaBu_Button", "wait 0.2");
            }
            Back();
            Assert.False(Shown("CaoCong"));
            Assert.Equal(0, Find<ShuaChongWuDian>("ShuaChongWuDian").ZhuaCiShu);
            Assert.Equal(10, P.ChongWuSiLiao);
            // Moving to day 2 and rebuilding brings the bush back with 5 catches.
            Clock(At(2, 10));
            Back();
            Assert.True(Shown("CaoCong"));
            Assert.Equal(5, Find<ShuaChongWuDian>("ShuaChongWuDian").ZhuaCiShu);
        }

        [Fact]
        public void GuidePagesRiddlesAndTheNewYearWindow()
        {
            OnMap(saves: () => P.SetLevel(2));
            // At stage 2 the new-player guide shows, and AddYeMian turns it to page 2 of 4.
            Assert.True(Shown("XinShouYinDao"));
            Run("click XinShouZhiNan AddYeMian");
            Assert.Equal("2/4", Text("XinShouZhiNan/yeMianText"));
            Run("click MainCamera OpenCloseUI DengMiUI");
            Assert.StartsWith("【谜题", Text("DengMiUI/miTiText"));
            Run("wait 1");
            // Outside the new-year window the fireworks stay hidden.
            Assert.False(Shown("YanHua"));
        }

        [Fact]
        public void HiddenDevButtonsGiveResourcesAndStages()
        {
            OnMap();
            // Fifty clicks on Shan add 100 gems. TongGuan sets stage 50, JinHuaShi_Shui adds 5
            // Shui stones and ZiYuan_MuCai adds 1000 wood.
            for (int i = 0; i < 50; i++) Run("click MainCamera Shan");
            Assert.Equal(200, P.BaoShi);
            Run("click MainCamera TongGuan", "click MainCamera JinHuaShi_Shui", "click MainCamera ZiYuan_MuCai");
            Assert.Equal(50, P.GuanKaLevel);
            Assert.Equal(5, P.JinHuaShi(ShuXing.Shui));
            Assert.Equal(1000, P.MuCaiShuLiang);
            // The next three set home level 11, lumber level 1, 999 An stones and an EXP of
            // 200000000000, which is beyond int range.
            Run("click MainCamera Lmmmmmm", "click MainCamera ADDZIYUAN", "click MainCamera AddLevel");
            Assert.Equal(11, P.JiaYuanLevel);
            Assert.Equal(1, P.FaMuChangLevel);
            Assert.Equal(999, P.JinHuaShi(ShuXing.An));
            Assert.Equal(200000000000L, P.EXP);
        }

        // What no button offers leaves the gems alone: a store credit, a hidden panel's upgrade, a
        // price typed in.
        [Fact]
        public void ClicksThatNoButtonOffersLeaveTheGemsAlone()
        {
            OnMap(saves: () => P.SetLevel(50));
            // Each command calls a method that belongs to a button. The runner refuses it and
            // names the button to press instead, the trailing newline shows the message ends
            // there, and the gems stay at 100.
            Run("click MainCamera Invoke zhiFuChengGong04 0", "click MainCamera OpenCloseUI ShengMingZhiShuUI", "click ShengMingZhiShuUI OpenShengJi",
                "click MainCamera OpenCloseUI ShengMingZhiShuUI/ShengJi", "press ShengJiHuangJin_Button", "click MainCamera buySiLiao01 -5000", "click MainCamera NanDu 1");
            Assert.Contains("OpenShengJi is a button's: press Canvas/ShengMingZhiShuUI/ShengJi_Button", Output);
            Assert.Contains("buySiLiao01 is a button's: press Canvas/HUD/SiLiao/GouMaiSiLiao_01", Output);
            Assert.Contains("NanDu is a button's: press Canvas/GuanKaUI/NanDu_0 or Canvas/GuanKaUI/NanDu_1\n", Output);
            Assert.Equal(100, P.BaoShi);
        }

        [Fact]
        public void OfflineWoodAndOreAreCountedOnReturn()
        {
            long now = At(1, 10);
            OnMap(now, () =>
            {
                P.AddFaMuChangLevel(); P.AddKuangShiChangLevel(); P.AddJiaYuanLevel(); P.AddTopCiShu();
                P.AddRenKou_FaMuChang(1); P.AddRenKou_KuangChang(1);
                // The last delivery time is saved 300000 ms, which is five minutes, before now, so
                // the map pays out the offline wood and ore when it loads.
                ObscuredPrefs.SetString("TimeWuZi_Key", (now - 300000).ToString());
            });
            Assert.Equal(101, P.MuCaiShuLiang);
            Assert.Equal(61, P.KuangShiShuLiang);
            Assert.Equal("101", Text("LiXianMuCai/Text"));
            // Rebuilding 20 s later adds no second offline payment.
            Clock(now + 20000);
            Back();
            Assert.Equal(101, P.MuCaiShuLiang);
        }

        [Fact]
        public void SiteUpgradeCostsGrowAndAreRefusedWhenShort()
        {
            // One lumber level and 847 wood, one short of the 848 price for level 2.
            OnMap(saves: () => { P.AddFaMuChangLevel(); P.AddKuangShiChangLevel(); P.AddMuChai(847); });
            Run("press FaMuChang_DiTu");
            Assert.Equal("848", Text("FaMuChang/WuZi_MuCai/Text"));
            Assert.Equal("40", Text("KuangShiChang/WuZi_MuCai/Text"));
            Assert.Equal("848", Text("KuangShiChang/WuZi_KuangShi/Text"));
            // The ore site's next level is priced in wood, ore and gems alike.
            Assert.Equal("6", Text("KuangShiChang/WuZi_ZuanShi/Text"));
            Run("press FaMuChang/ShengJi", "wait 0.2");
            Assert.Contains("[提示] 物资不足!!", Output);
            P.AddMuChai(1);
            // With 848 wood the upgrade goes through, and its 5 gems take the count from 100 to
            // 95.
            Run("wait 0.1", "press FaMuChang/ShengJi");
            Assert.Equal(2, P.FaMuChangLevel);
            Assert.Equal(95, P.BaoShi);
            // Sending every idle person on the expedition leaves none to add to the site.
            P.AddRenKou_ZhaoMu(P.RenKou_KongXian);
            Run("press FaMuChang/ZengJia", "wait 0.2");
            Assert.Contains("[提示] 空闲人口不足！！", Output);
        }

        [Fact]
        public void RelicCostGrowsWithItsIdAndLevelAndStopsAtTen()
        {
            // Relic 1 is at its cap of 10 and relic 2 is at level 3, both set before the map
            // loads.
            ObscuredPrefs.SetInt("ShenQi01Level_Key", 10);
            ObscuredPrefs.SetInt("ShenQi02Level_Key", 3);
            OnMap();
            // Relic 1 is refused at its cap and relic 2 for its price of 12K wood, 8K ore and 160
            // gems. At its cap, relic 1 shows no wood cost.
            Run("click MainCamera OpenCloseUI ShenQiUI", "click ShenQi_1 LevelUpShenQi", "wait 0.2", "click ShenQi_2 LevelUpShenQi", "wait 0.2");
            Assert.Contains("[提示] 神器等级已上限!!", Output);
            Assert.Contains("[提示] 物资不足!!", Output);
            Assert.Equal("12K", Text("ShenQi_2/WuZiXuQiu/WuZi/WuZi_MuCai/Text"));
            Assert.Equal("8K", Text("ShenQi_2/WuZiXuQiu/WuZi/WuZi_KuangShi/Text"));
            Assert.Equal("160", Text("ShenQi_2/WuZiXuQiu/WuZi/WuZi_ZuanShi/Text"));
            Assert.False(Shown("ShenQi_1/WuZiXuQiu/WuZi/WuZi_MuCai"));
        }

        [Fact]
        public void DispatchTimeCostAndRewardFollowStageDifficultyAndCount()
        {
            OnMap(saves: () => P.SetLevel(50));
            // One press raises the trip count, and three more people are added. Stage 2's elite is
            // refused, so the stage steps back to 1 for elite.
            Run("press FaMuChang_DiTu", "press ZhaoMu/xuanZeCiShuButton_R");
            for (int i = 0; i < 3; i++) Run("press ZhaoMu/xuanZeRenKouButton_R_01");
            Run("press ZhaoMu/xuanGuanButton_R", "press ZhaoMu/button_NanDu01", "wait 0.2");
            Assert.Contains("[提示] 请先通关上一关的精英模式！", Output);
            Run("press ZhaoMu/xuanGuanButton_L", "press ZhaoMu/button_NanDu01");
            // At stage 1 elite the trip costs 5.5K wood and takes 22 min 12 s. 48 steps right
            // reach stage 49, costing 5.8K wood and taking 1 h 40 min.
            Assert.Equal("5.5K", Text("ZhaoMu/wuZi_MuCai_Text"));
            Assert.Equal("派遣(耗时：22分12秒)", Text("ZhaoMu/paiQianTimeText"));
            for (int i = 0; i < 48; i++) Run("press ZhaoMu/xuanGuanButton_R");
            Assert.Equal("派遣(耗时：1时40分)", Text("ZhaoMu/paiQianTimeText"));
            Assert.Equal("5.8K", Text("ZhaoMu/wuZi_MuCai_Text"));
            // Calling the completion directly skips the wait. The EXP is 49 × 49 × 3000 × 2 =
            // 14406000.
            Find<ZhaoMuManager>("ZhaoMu").PaiQianWanCheng();
            Assert.Equal(2, P.ChongWuSiLiao);
            Assert.Equal(49L * 49 * 3000 * 2, P.EXP);
        }

        [Fact]
        public void ShopStockRunsOutAndGemsAndStoneCapsRefuse()
        {
            OnMap(saves: () => { P.SetLevel(50); P.AddJinHuaShi(ShuXing.Feng, 995); });
            X.zhiFuShiJieShu();
            Run("press ShenMiShop", "press ShangPin_1/GouMai");
            // The first buy plus three confirmed ones empty the stock of 3, so the last one is
            // refused as sold out. Three buys at 10 gems each leave 70.
            for (int i = 0; i < 3; i++) Run("press ShangPin_1/GouMai", "press QueDing_KuangShi");
            Assert.Contains("[提示] 这个商品已经卖完！", Output);
            Assert.Equal("缺货", Text("ShangPin_1/kuCunText"));
            Assert.Equal(70, P.BaoShi);
            // 995 Feng stones are close enough to the cap that the Feng stone pack is refused.
            Run("press ShangPin_3/GouMai");
            Assert.Contains("[提示] 风之石已经达到上限！", Output);
            // With 0 gems the Shui stone pack is refused and gives nothing.
            P.RemoveZuanShi(P.BaoShi);
            Run("press ShangPin_4/GouMai");
            Assert.Contains("[提示] 钻石不足！", Output);
            Assert.Equal(0, P.JinHuaShi(ShuXing.Shui));
            // At 08:00 the next day, opening the shop twice restocks item 1 to 3.
            Clock(At(2, 8));
            Run("press ShenMiShop", "press ShenMiShop");
            Assert.Equal("库存:3", Text("ShangPin_1/kuCunText"));
        }

        [Fact]
        public void ChestsEggAndShopResetAtSixTheNextMorning()
        {
            // The key, the egg and the shop are all used on day 1 at 10:00.
            OnMap(At(1, 10), () => { P.SetLevel(50); P.AddYaoShi(1); });
            Run("click MainCamera OpenCloseUI BaoZangUI", "press BaoXiang_0", "press KaiQi_Button");
            Run("press ChongWuDan", "press ZaDan_Button");
            Run("press ShenMiShop", "press ShangPin_1/GouMai");
            // At 05:00 the next day none of them has reset.
            Clock(At(2, 5));
            Back();
            Run("press ChongWuDan");
            Assert.False(Shown("ZaDan_Button"));
            Run("click MainCamera OpenCloseUI BaoZangUI");
            Assert.False(Interactable("BaoXiang_0"));
            Run("press ShenMiShop");
            Assert.Equal("库存:2", Text("ShangPin_1/kuCunText"));
            // One second after 06:00 all three are back: the egg button shows, chest 0 can be
            // opened and the stock is 3.
            Clock(At(2, 6) + 1000);
            Back();
            Run("press ChongWuDan");
            Assert.True(Shown("ZaDan_Button"));
            Run("click MainCamera OpenCloseUI BaoZangUI");
            Assert.True(Interactable("BaoXiang_0"));
            Run("press ShenMiShop");
            Assert.Equal("库存:3", Text("ShangPin_1/kuCunText"));
        }

        [Fact]
        public void CheckInWaitsForMidnightAndBreaksAfterAMissedDay()
        {
            // Two days are checked in and the next one is due at day 2's midnight. At 23:00 on day
            // 1, the third day shows its waiting marker.
            OnMap(At(1, 23), () => { PlayerPrefs.SetInt("QianDaoTianShu_Key", 2); PlayerPrefs.SetString("QianDaoMuBiaoTime_Key", At(2, 0).ToString()); });
            Run("click MainCamera OpenCloseUI QianDaoUI");
            Assert.True(Shown("QianDao_3/dengDaiShiJianGO"));
            // At 10:00 on day 2 the third day's task shows, and the count stays at 2.
            Clock(At(2, 10));
            Run("click MainCamera OpenCloseUI QianDaoUI", "click MainCamera OpenCloseUI QianDaoUI");
            Assert.Equal("今天击杀10个魔王", Text("QianDao_3/renWuNeiRomg_Text"));
            Assert.Equal(2, P.QianDaoTianShu);
            // At 01:00 on day 3 the day-2 claim has been missed, so the count drops to 0.
            Clock(At(3, 1));
            Run("click MainCamera OpenCloseUI QianDaoUI", "click MainCamera OpenCloseUI QianDaoUI");
            Assert.Equal(0, P.QianDaoTianShu);
        }

        [Fact]
        public void SkinNeedsItsStageAndItsPrice()
        {
            OnMap(saves: () => P.SetLevel(11));
            // Skin 02_03 needs the second round. After one gem is taken, 99 falls short of 02_02's
            // price, so that skin stays at level 0.
            Run("click MainCamera OpenCloseUI PiFuUI", "press PiFuAnNiu02_03", "press PiFu_GouMai");
            Assert.Contains("[提示] 二周目解锁！", Output);
            P.RemoveZuanShi(1);
            Run("press PiFuAnNiu02_02", "press PiFu_GouMai");
            Assert.Contains("[提示] 钻石不足！", Output);
            Assert.Equal(0, ZhuangBeiPool.Instens.Hero02PiFu[1].Level);
        }

        [Fact]
        public void LifeTreeExpiresWhenItsTimeRunsOut()
        {
            OnMap();
            X.zhiFuShiJieShu();
            Back();
            Assert.Equal("生命之树", Text("ShengMingZhiShu/shengMingShuName"));
            // This jumps 31 days ahead, past the tree's time. A single tick is enough for the tree
            // to wither, with the hint showing and the old name back.
            Clock(At(1, 10) + 31L * 86400000);
            Run("wait 0.1");
            Assert.False(ShengMingShuDate.GetIntance().IsJiHuo);
            Assert.Contains("[提示] 生命之树生命用尽已经枯萎，增益效果消失！！", Output);
            Assert.Equal("枯萎的生命之树", Text("ShengMingZhiShu/shengMingShuName"));
        }

        [Fact]
        public void MilestonePopupsComeAtStages11And50()
        {
            // Stage 11 shows unlock popup 0.
            OnMap(saves: () => P.SetLevel(11));
            Assert.True(Shown("JieSuoNeiRong/NeiRong_0"));
            P.SetLevel(50);
            // With stage 50 and the popup key at 3, the rebuilt map shows popup 3 and grants its
            // pet.
            ObscuredPrefs.SetInt("JieSuoNeiRong_Key", 3);
            int owned = ChongWuPool.Instens.YiYouShuLiang;
            Back();
            Run("wait 0.2");
            Assert.True(Shown("JieSuoNeiRong/NeiRong_3"));
            Assert.Contains("[提示] 恭喜通关一周目，获得宠物：水史莱姆。", Output);
            Assert.Equal(owned + 1, ChongWuPool.Instens.YiYouShuLiang);
        }
    }
}
