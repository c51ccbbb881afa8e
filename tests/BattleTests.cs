/*
 * Drives the battle scene end to end. Each test seeds saved progress through ObscuredPrefs and
 * PlayerPrefs and enters a stage with Enter. It then feeds press, click and wait commands to Run
 * and checks the boss, the heroes, the panels shown, the texts and the logged Output. Enter calls
 * Start and loads Level_Loading every time, so one test can begin several fresh fights, each with
 * the prefs it changed in between. All timing checks rest on the wait lengths handed to Run, often
 * set just past a threshold. The second half pins the narrower rules the scene tests lean on, some
 * by calling model methods such as HeroLevelUp directly.
 */
using System;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    // The battle scene's jobs (Level_01); then the rules those jobs rest on.
    public class BattleTests : GameTest
    {
        public BattleTests()
        {
            // The machine tap's end time lives in memory only; no test inherits one.
            Host.Kit.Set(PlayerDataModel.GetInstance(), "jiQiJieShuTime", 0f);
        }

        // Enters a stage as the map's Loading does, as a player past the tutorial (40 taps) unless
        // newPlayer, owning hero 1 at heroLevel.
        private void Enter(int stage = 1, int nanDu = 0, int heroLevel = 0, bool newPlayer = false)
        {
            // Forty taps is the count these tests treat as past the tutorial.
            // TappingTheBossTakesHpAndGivesExp expects 43 after three presses, so the count keeps
            // rising from this seed.
            if (!newPlayer) ObscuredPrefs.SetLong("TapCiShu_Key", 40);
            // This is written on every call, so the default heroLevel 0 leaves hero 1 unowned
            // whenever a test enters again without naming a level.
            ObscuredPrefs.SetInt("Hero01Level_Key", heroLevel);
            PlayerDataModel.Init();
            Start();
            Run("wait 0.1");
            P.LoadLevel_Int = stage;
            P.SaveLoadLevel();
            // Stages count from 1, but SuoYouBoss is indexed from 0, so stage 6 sets entry 5. A
            // nanDu of 1 gives the elite fight tested further down.
            BossPool.Instens.SuoYouBoss[stage - 1].SetNanDu(nanDu);
            // The loading scene is started directly, and the 0.1 s wait after it gives it a frame
            // to move on before the test looks for Demons.
            Engine.LoadSceneNow("Level_Loading");
            Run("wait 0.1");
        }

        private DemonsManager Boss
        {
            get { return Find<DemonsManager>("Demons"); }
        }

        private HeroManager Hero1
        {
            get { return Find<HeroManager>("Hero_01"); }
        }

        /// <summary>
        /// The loop repeats because a single hit can be dodged (the warrior dodges one in twenty),
        /// so it stops only once heroIsDead_Bool is set.
        /// </summary>
        private void Kill(HeroManager hero)
        {
            while (!hero.heroIsDead_Bool) hero.BossHitHero(100000);
        }

        /// <summary>
        /// Three taps at the starting damage of 1 take the stage 1 boss from 1000 to 997. That
        /// shows as 997/1K and is saved under BossHP_Key. Each tap also adds 1 EXP, 1 to the tap
        /// count (40 to 43) and 1 to tap output.
        /// </summary>
        [Fact]
        public void TappingTheBossTakesHpAndGivesExp()
        {
            Enter();
            Run("press Demons", "press Demons", "press Demons");
            Assert.Equal("997/1K", Text("Demons_HP_Text"));
            Assert.Equal(3, P.EXP);
            Assert.Equal(43, P.TapCiShu);
            Assert.Equal(3, (long)P.tapShuChu);
            Assert.Equal("997", PlayerPrefs.GetString("BossHP_Key", ""));
        }

        [Fact]
        public void HeroesAndBossFightEachOther()
        {
            Enter(heroLevel: 1);
            Assert.True(Shown("Hero_01"));
            Assert.False(Shown("Hero_02"));
            // Three of the boss's attacks, since the warrior dodges one in twenty.
            Run("wait 10");
            Assert.True(Boss.bossHP < 1000);
            Assert.True(Hero1.HeroHP < 300);
            Assert.True(P.EXP > 0 && (long)P.hero01ShuChu > 0);

            // A confused warrior strikes the other living hero, not itself.
            ObscuredPrefs.SetInt("Hero03Level_Key", 1);
            // Hero 3 is reloaded from the key just set, because Enter writes only hero 1's level.
            HeroPool.Instens.SuoYouHero[2].Load();
            Enter(heroLevel: 1);
            Assert.True(Shown("Hero_03"));
            Hero1.heroIsHunLuan_Bool = true;
            long hp = Hero1.HeroHP;
            Run("wait 2.1");
            // Hero 1's HP is unchanged after 2.1 s, which shows the confused warrior's blows went
            // to hero 3 and never to itself.
            Assert.Equal(hp, Hero1.HeroHP);

            // Confused and alone, the archer still shoots the boss.
            ObscuredPrefs.SetInt("Hero01Level_Key", 0);
            HeroPool.Instens.SuoYouHero[0].Load();
            Enter();
            Find<HeroManager>("Hero_03").heroIsHunLuan_Bool = true;
            long shot = (long)P.hero03ShuChu;
            Run("wait 2.5");
            Assert.True((long)P.hero03ShuChu > shot);

            // Under the stage 6 boss's defence (x10) a plain arrow deals a tenth, as its number shows.
            Run("click GameManager FanHuiGuanKa");
            Enter(stage: 6);
            Run("wait 15.3");
            Assert.Equal(10, Boss.FangYuJiaCheng);
            shot = (long)P.hero03ShuChu;
            Run("wait 2.3");
            // The upper bound allows two arrows at three tenths of Damage each. With a Damage of
            // 30 the range would be 1 to 18, so a tenth-strength arrow passes, and at least 1
            // proves one landed.
            Assert.InRange((long)P.hero03ShuChu - shot, 1, 2 * (long)HeroPool.Instens.SuoYouHero[2].Damage * 3 / 10);
        }

        [Fact]
        public void KilledBossGivesTheChestTheRewardAndTheNextStageThenFightAgainAndBackToTheMap()
        {
            // Hero level 5 is enough to finish the 1000 HP boss within the 25 s wait, so the
            // fastest clear stored on boss 0 must come in under 25.
            Enter(heroLevel: 5);
            int gems = P.BaoShi;
            Run("wait 25");
            Assert.True(Boss.isDead);
            Assert.True(Shown("TongGuanJieMian"));
            // Clearing stage 1 raises the reached stage to 2, pays 10 gems and reports 1 of 49
            // stages done.
            Assert.Equal(2, P.GuanKaLevel);
            Assert.Equal(gems + 10, P.BaoShi);
            Assert.StartsWith("通关进度:1/49", Text("TongGuanJieMian/jinDuText"));
            Assert.True(BossPool.Instens.SuoYouBoss[0].ZuiSuTongGuan[0] < 25);

            // Replaying reloads Level_01 with a fresh boss: full 1K HP and the fight timer back
            // near 0.
            Run("press ChongShua_Button", "wait 0.2");
            Assert.Equal("Level_01", Engine.SceneName);
            Assert.False(Boss.isDead);
            Assert.Equal("1K/1K", Text("Demons_HP_Text"));
            Assert.True(Boss.bossTime_Float < 1);

            Run("click GameManager FanHuiGuanKa", "wait 0.2");
            Assert.Equal("Level_GuanKa", Engine.SceneName);
            // Back on the map the saved stage choice reads 0, not the -1 default, so the key is
            // reset rather than deleted.
            Assert.Equal(0, ObscuredPrefs.GetInt("LoadLevel_Key", -1));
        }

        [Fact]
        public void BuyHero1WithGemsThenLevelItWithExp()
        {
            Enter();
            Run("press UP_Hero01/Button");
            // The first level of a hero costs gems, not EXP: the starting 100 gems minus 10 leave
            // 90.
            Assert.Equal(90, P.BaoShi);
            Assert.True(Shown("Hero_01"));
            Assert.Equal("我是战士，让我站在最前面替你挡住魔王！", Text("DuiBai_Text"));
            // The warrior's joining line has to be closed before the join hint is logged.
            Run("press Button_Next", "wait 1.1");
            Assert.Contains("[提示] 战士加入队伍", Output);

            Run("press UP_Hero01/Button", "wait 0.1");
            Assert.Contains("[提示] 经验不足", Output);
            // EXP is topped up to exactly 20, the cost of level 2, so the upgrade leaves 0.
            P.AddJingYan(20 - P.EXP);
            Run("press UP_Hero01/Button");
            Assert.Equal(2, HeroPool.Instens.SuoYouHero[0].Level);
            Assert.Equal(0, P.EXP);
            Assert.Equal("2", Text("UP_Hero01/LV/LV_Text"));
            Assert.Equal("60", Text("UP_Hero01/GongJi/GongJi_Text"));
            Assert.Equal("600", Text("UP_Hero01/HP/HP_Text"));
        }

        [Fact]
        public void TapUpgradeCostsExpDoublingEachLevel()
        {
            Enter();
            // Thirty EXP pays 10 for tap level 2 and 20 for level 3, leaving 0. The next cost then
            // shows 40, and a third press is refused for lack of EXP.
            P.AddJingYan(10 + 20);
            Run("press UP_Tap/Button");
            Assert.Equal(2, P.TapLevel);
            // Tap level 2 deals 4, the same figure
            // ACarriedPetOfTheWinningElementDoublesDamageAndOfTheLosingOneHalvesIt starts from.
            Assert.Equal(4, P.TapDamage);
            Assert.Equal("20", Text("UP_Tap/EXP/EXP_Text"));
            Run("press UP_Tap/Button");
            Assert.Equal(3, P.TapLevel);
            Assert.Equal(0, P.EXP);
            Assert.Equal("40", Text("UP_Tap/EXP/EXP_Text"));
            Run("press UP_Tap/Button", "wait 0.1");
            Assert.Contains("[提示] 经验不足", Output);
        }

        [Fact]
        public void TappingAHeroHealsItAndFiveTapsBreakTheIce()
        {
            Enter(heroLevel: 1);
            Assert.False(Shown("Hero_01/icon_BingDong_GO"));
            Hero1.HeroHP = 100;
            Run("press Hero_01");
            // One tap on a living hero heals 2 HP, taking it from 100 to 102.
            Assert.Equal(102, Hero1.HeroHP);
            Hero1.heroIsBingDong_Bool = true;
            // Four taps leave the ice and the fifth breaks it. The heal tap made before
            // heroIsBingDong_Bool was set does not count toward the five.
            for (int i = 0; i < 4; i++) Run("press Hero_01");
            Assert.True(Hero1.heroIsBingDong_Bool);
            Run("press Hero_01");
            Assert.False(Hero1.heroIsBingDong_Bool);
        }

        [Fact]
        public void HeroSkillWithoutRelicHitsAtOnceAndWithRelicOffersAChoice()
        {
            Enter(heroLevel: 1);
            Run("wait 10.1");
            long hp = Boss.bossHP;
            Run("press Hero_01/JiNeng_Button01", "wait 0.6");
            // Without a relic the skill hits at once for at least 90 and hides its button until
            // the bar refills.
            Assert.True(hp - Boss.bossHP >= 90);
            Assert.False(Shown("Hero_01/JiNeng_Button01"));

            ObscuredPrefs.SetInt("ShenQi01Level_Key", 1);
            ZhuangBeiPool.Instens.ShenQi[0].Load();
            // GetHeroShuXing is called again so the hero's stats include the relic just loaded.
            Hero1.GetHeroShuXing();
            Run("wait 10", "press Hero_01/JiNeng_Button01");
            Assert.True(Hero1.UI_JiNengXuanZe.activeSelf);
            // The choice panel pauses the game with timeScale 0. Picking JiNeng_2 then closing the
            // panel sets berserk (heroIsKuangBao_Bool) and restores timeScale to 1.
            Assert.Equal(0f, Time.timeScale);
            Run("press Hero_01/UI_JiNengXuanZe/JiNeng_2", "press Hero_01/UI_JiNengXuanZe/GuanBi_Button");
            Assert.True(Hero1.heroIsKuangBao_Bool);
            Assert.Equal(1f, Time.timeScale);
        }

        [Fact]
        public void ADeadHeroRevivesAfterAnAdOrByWaiting()
        {
            Enter(heroLevel: 1);
            Kill(Hero1);
            Run("press Hero_01");
            // Tapping a dead hero offers the revive panel. Its ad plays at once, adds 1 to both
            // BoFangCiShu_Key and the ad counter, and leaves no ad cover shown.
            Assert.True(Shown("FuHuo"));
            Run("press FuHuo_Button");
            Assert.False(Hero1.heroIsDead_Bool);
            Assert.False(Shown("FuHuo"));
            Assert.False(Shown("GuangGaoZheZhao"));
            Assert.Equal(1, PlayerPrefs.GetInt("BoFangCiShu_Key", 0));
            Assert.Equal(1, GuangGaoCiShu.GetIntance().GetGuangGaoCiShu());

            Kill(Hero1);
            // Without an ad the hero comes back on its own, somewhere between 29 and 30.5 s after
            // death.
            Run("wait 29");
            Assert.True(Hero1.heroIsDead_Bool);
            Run("wait 1.5");
            Assert.False(Hero1.heroIsDead_Bool);
        }

        [Fact]
        public void FreeGemsForAnAdThenACooldown()
        {
            Enter();
            Run("press FreeZuanShi", "wait 0.1");
            // One ad pays 5 gems (100 to 105), makes the ad count shown read 19, and puts the
            // button on a 14-minute wait.
            Assert.Equal(105, P.BaoShi);
            Assert.Equal(1, PlayerPrefs.GetInt("BoFangCiShu_Key", 0));
            Assert.Equal("19", Text("GGCiShuXianShi/text"));
            Assert.Contains("[提示] 获得钻石 + 5", Output);
            Assert.Equal("稍等14分钟", Text("FreeZuanShi/Text"));
            Run("press FreeZuanShi");
            Assert.Equal(105, P.BaoShi);
            // The disabled button runs no listener, so the gems stay at 105 and the refusal is
            // only logged.
            Assert.Contains("FreeZuanShi is not interactable", Output);
        }

        [Fact]
        public void TheMachineTapTapsTheBossUntilItsTimeIsOverAndIsNotSoldTwice()
        {
            // Stage 5's boss starts at 5000 HP. The machine costs 50 of the 100 gems and taps
            // about five times in its first second, without raising the tap count from 40.
            Enter(stage: 5);
            Run("click BuyZiDongTap BuyJiQiTap", "wait 1");
            Assert.Equal(50, P.BaoShi);
            Assert.Contains("[提示] 购买成功!", Output);
            Assert.InRange(5000 - Boss.bossHP, 4, 6);
            Assert.Equal(40, P.TapCiShu);
            // A second purchase while the first still runs is refused and costs nothing.
            Run("click BuyZiDongTap BuyJiQiTap", "wait 0.1");
            Assert.Equal(50, P.BaoShi);
            Assert.Contains("[提示] 自动点击未结束不能购买！", Output);
            // After 300 s the machine has stopped: one more second leaves the boss's HP where it
            // was.
            Run("wait 300");
            long hp = Boss.bossHP;
            Run("wait 1");
            Assert.Equal(hp, Boss.bossHP);
        }

        [Fact]
        public void EmergencyQuestAndTheThousandTapsTask()
        {
            Enter();
            // The emergency quest appears after 30 s. Sixty taps after giving it up leave
            // RenWuCiShu_Key at 0, while sixty taps on the next quest, 40 s later, raise it to 1
            // and pay a reward.
            Run("wait 30.1");
            Assert.Contains("[提示] 紧急任务！！", Output);
            Run("press RenWu/Button_FangQi");
            for (int i = 0; i < 60; i++) Run("press Demons");
            Run("wait 1.1");
            Assert.Equal(0, PlayerPrefs.GetInt("RenWuCiShu_Key", 0));
            Run("wait 40");
            for (int i = 0; i < 60; i++) Run("press Demons");
            Run("wait 1.1");
            Assert.Equal(1, PlayerPrefs.GetInt("RenWuCiShu_Key", 0));
            Assert.Matches(@"\[提示\] 获得(经验|钻石|盗贼钥匙)", Output);

            // The seeded 40 plus 120 presses make 160 taps, and 840 more reach 1000. The standing
            // task then pays 1 gem and restarts at 0/1000.
            for (int i = 0; i < 840; i++) P.AddTopCiShu();
            int gems = P.BaoShi;
            Run("click GameManager OpenCloseUI ChengJiu", "press RenWu_ChangGui/Button");
            Assert.Equal(gems + 1, P.BaoShi);
            Assert.Equal("0/1000", Text("RenWu_ChangGui/JinDu/JinDuText"));
        }

        [Fact]
        public void OfflineExpIsOfferedAfterFiveMinutesAndClaimed()
        {
            // Ten minutes away are worth 10 EXP, one per minute. The welcome line must be closed
            // before the EXP hint is logged.
            PlayerPrefs.SetString("LiXianJiangLi_Time_Key", (DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() - 10 * 60000).ToString());
            Enter();
            Assert.True(Shown("LiXian"));
            Run("click GameManager HuoQuLiXianZiYuan");
            Assert.Equal(10, P.EXP);
            Assert.False(Shown("LiXian"));
            Assert.StartsWith("欢迎回来", Text("DuiBai_Text"));
            Run("press Button_Next", "wait 0.2");
            Assert.Contains("[提示] 获得离线经验+10", Output);
        }

        [Fact]
        public void TheFirstBattleTutorialLeadsToTheUpgradeButtonsAndHero1AndEnds()
        {
            // With newPlayer the 40-tap seed is skipped, so the tutorial runs. Its first line
            // arrives after 1.1 s and pauses the game.
            Enter(newPlayer: true);
            Assert.False(Shown("Button_Next"));
            Run("wait 1.1");
            Assert.Equal(0f, Time.timeScale);
            Assert.StartsWith("哇哈哈哈", Text("DuiBai_Text"));
            // Six presses end the opening dialogue and set timeScale back to 1.
            for (int i = 0; i < 6; i++) Run("press Button_Next");
            Assert.Equal(1f, Time.timeScale);
            Assert.Equal("点击怪物，进行攻击！", Text("Text_TiShi"));
            Assert.False(Shown("Button_Next"));
            // Fifteen taps lead on to the upgrade panel, and nine more after the tap upgrade bring
            // hero 1 in at level 1.
            for (int i = 0; i < 15; i++) Run("press Demons");
            Run("wait 0.1", "press Button_Next", "press Button_Next");
            Assert.True(Shown("GongNeng"));
            Run("press UP_Tap/Button");
            for (int i = 0; i < 9; i++) Run("press Demons");
            Run("wait 0.1", "press Button_Next", "press Button_Next", "press Button_Next");
            Assert.Equal(1, HeroPool.Instens.SuoYouHero[0].Level);
            Assert.True(Shown("Hero_01"));

            // Levelled at once, the warrior still meets the heal, the skill and level 3 before the boss falls.
            Run("press UP_Hero01/Button");
            NextLine();
            Run("press Hero_01");
            NextLine();
            Run("press Hero_01/JiNeng_Button01", "wait 2", "press UP_Hero01/Button");
            NextLine();
            Run("press Button_Next");
            // DuiBai_Key reaching 1 is what this test takes as the tutorial having ended.
            Assert.Equal(1, PlayerPrefs.GetInt("DuiBai_Key", 0));
        }

        // Waits for the tutorial's next line (the hero is hurt, his bar fills, he levels), then closes it.
        private void NextLine()
        {
            // This polls at most 300 times at 0.1 s each, which is 30 s of game time. After that
            // it presses anyway, so a line that never appears still ends in a press the later
            // checks can catch.
            for (int i = 0; i < 300 && !Shown("Button_Next"); i++) Run("wait 0.1");
            Run("press Button_Next");
        }

        [Fact]
        public void SoundEffectsAndWipeSettings()
        {
            Enter();
            Run("click GameManager OpenCloseUI SheZhi", "click SheZhiMusic OnClick", "click SheZhiTeXiao OnClick");
            // Sound off is stored as IsJingYin 1 and a second toggle sets it back to 0. Effects
            // off is stored as IsTeXiao 1.
            Assert.Equal(1, MusicManager.instance.IsJingYin);
            Assert.Equal("声音:关", Text("SheZhiMusic/anNiuText"));
            Assert.Equal(1, P.IsTeXiao);
            Assert.Equal("特效:关", Text("SheZhiTeXiao/anNiuText"));
            Run("click SheZhiMusic OnClick");
            Assert.Equal(0, MusicManager.instance.IsJingYin);
            Run("click GameManager XiaoChuCunDang");
            // Wiping the save deletes the tap count key, so reading it gives back the -1 default.
            Assert.Equal(-1, ObscuredPrefs.GetLong("TapCiShu_Key", -1));
        }

        [Fact]
        public void OutputRankingListsThisFightsTapAndHeroDamageBiggestFirst()
        {
            Enter(heroLevel: 1);
            Run("press Demons", "wait 2.1", "click GameManager OpenCloseUI ShuChuLieBiao");
            Assert.Equal("点击输出：1", Text("ShuChu_tap/Text"));
            Assert.Equal("战士输出：" + (long)P.hero01ShuChu, Text("ShuChu_hero01/Text"));
            Transform list = Engine.Lookup("ShuChuLieBiao", false).transform;
            // Children 1 and 2 hold the rows, in falling order of damage: the warrior's 2.1 s of
            // hits rank above the single tap's 1.
            Assert.Equal(("ShuChu_hero01", "ShuChu_tap"), (list.GetChild(1).name, list.GetChild(2).name));
        }

        [Fact]
        public void OlderSkinPanelBuysAndDressesTheHeroItNames()
        {
            // With stage 11 and hero 6 seeded, buying skin 6_1 spends all 100 gems. Choice 1 goes
            // to index 5 (hero 6) and index 4 stays on 0.
            ObscuredPrefs.SetInt("GuanKaLevel_Key", 11);
            ObscuredPrefs.SetInt("Hero06Level_Key", 1);
            Enter();
            Run("click GameManager OpenCloseUI FuZhuangUI", "press FuZhuang_6_1", "press GouMai_17", "wait 0.1", "press Button_ZhuangBei");
            Assert.Contains("[提示] 皮肤购买成功", Output);
            Assert.Equal(0, P.BaoShi);
            Assert.Equal(1, HeroPool.Instens.SuoYouHero[5].PiFuXUanZe);
            Assert.Equal(0, HeroPool.Instens.SuoYouHero[4].PiFuXUanZe);
        }

        [Fact]
        public void AReachedAchievementTierPaysGems()
        {
            // All 49 stages cleared reach the stage card's last tier; 48 do not (the first two tiers
            // take 11 of them).
            ObscuredPrefs.SetInt("GuanKaLevel_Key", 49);
            PlayerPrefs.SetInt("CJ04_Level_Key", 3);
            Enter();
            // Sixty taps on top of the seeded 40 make 100. That pays the tap card's first tier of
            // 2 gems and moves CJ01 to tier 2.
            for (int i = 0; i < 60; i++) P.AddTopCiShu();
            int gems = P.BaoShi;
            Run("click GameManager OpenCloseUI ChengJiu", "wait 0.1", "press ChengJiu_01/Button", "wait 0.1");
            Assert.Equal(gems + 2, P.BaoShi);
            Assert.Equal(2, PlayerPrefs.GetInt("CJ01_Level_Key", 1));
            Assert.Contains("[提示] 获得宝石+2颗", Output);
            Run("press ChengJiu_04/Button");
            // The level card, seeded at tier 3, reads 37/38 and pays nothing. After SetLevel(50)
            // the same press pays 100.
            Assert.Equal("37/38", Text("ChengJiu_04/JinDu/JinDuText"));
            Assert.Equal(gems + 2, P.BaoShi);
            P.SetLevel(50);
            Run("wait 0.1", "press ChengJiu_04/Button");
            Assert.Equal(gems + 2 + 100, P.BaoShi);
        }

        // ---- the rules the jobs rest on ----

        [Fact]
        public void AFightBeginsWithTheBossAliveAndCountsNoKill()
        {
            Enter();
            Assert.False(Boss.isDead);
            Assert.Equal(0, P.QianDaoJinDu);
            // Entering counts no kill: QianDaoJinDu stays 0 and the boss animator has been sent no
            // DeadDongHua trigger.
            Assert.DoesNotContain("DeadDongHua", Host.Kit.Get<Animator>(Boss, "demonsAnimator").triggers);
        }

        [Fact]
        public void TheSkillIsCastOnlyByPressingItsButtonWithAFullBar()
        {
            Enter(heroLevel: 1);
            // Every route around a full bar is refused: calling OpenJiNengXuanZe directly,
            // pressing the hidden button, and calling ShiFangJiNeng. For each one, the log names
            // the press that would reach it.
            Run("click Hero_01 OpenJiNengXuanZe", "press Hero_01/JiNeng_Button01", "click Hero_01 ShiFangJiNeng 2");
            Assert.Contains("OpenJiNengXuanZe is a button's: press Canvas/Hero_01/JiNeng_Button01", Output);
            Assert.Contains("Hero_01/JiNeng_Button01 is hidden", Output);
            Assert.Contains("ShiFangJiNeng is a button's: press Canvas/Hero_01/UI_JiNengXuanZe/JiNeng_1 or Canvas/Hero_01/UI_JiNengXuanZe/JiNeng_2\n", Output);
            // A full bar waits for the player.
            Run("wait 15");
            Assert.True(Shown("Hero_01/JiNeng_Button01"));
            Assert.True(Hero1.HeroNuQiTiao_Float >= 1);
        }

        [Fact]
        public void LeavingAFightPausedByADialogueLeavesTheMapRunning()
        {
            // Leaving while a dialogue holds timeScale at 0 must still leave the map running at 1.
            Enter(newPlayer: true);
            Run("wait 1.1");
            Assert.Equal(0f, Time.timeScale);
            Run("click GameManager FanHuiGuanKa", "wait 0.2");
            Assert.Equal("Level_GuanKa", Engine.SceneName);
            Assert.Equal(1f, Time.timeScale);
        }

        [Fact]
        public void HeroIsBoughtWithGemsThenLevelsForDoublingExpUpTo99()
        {
            // Only Start is used, so hero 2 is levelled through HeroLevelUp alone. 49 gems are one
            // short of the 50 price, and 50 buys level 1.
            Start();
            Heros hero = HeroPool.Instens.SuoYouHero[1];
            P.RemoveZuanShi(P.BaoShi - 49);
            Assert.False(hero.HeroLevelUp());
            P.AddZuanShi(1);
            Assert.True(hero.HeroLevelUp());
            Assert.Equal(0, P.BaoShi);
            // Levels 2 and 3 cost 40 and 80, so 279 EXP leaves 159, one short of the 160 that
            // level 4 needs.
            P.AddJingYan(40 + 80 + 159);
            Assert.True(hero.HeroLevelUp());
            Assert.True(hero.HeroLevelUp());
            Assert.False(hero.HeroLevelUp());
            Assert.Equal(3, hero.Level);
            Assert.Equal(159, P.EXP);
            ObscuredPrefs.SetInt("Hero02Level_Key", 99);
            hero.Load();
            // At level 99 no amount of EXP raises the hero further.
            P.AddJingYan(long.MaxValue / 2);
            Assert.False(hero.HeroLevelUp());
            Assert.Equal(99, hero.Level);
        }

        [Fact]
        public void ACarriedPetOfTheWinningElementDoublesDamageAndOfTheLosingOneHalvesIt()
        {
            // Against stage 3's 1800 HP boss, tap level 2 takes 4. Carrying the water pet doubles
            // that to 8, and carrying the wind pet after it gives 2.
            ObscuredPrefs.SetInt("TapLevel_Key", 2);
            Enter(stage: 3);
            Run("press Demons");
            Assert.Equal(1800 - 4, Boss.bossHP);
            ChongWuPool.Instens.SuoYouChongWu.First(c => c.ShuXing == ShuXing.Shui).XieDaiChongWu();
            Run("press Demons");
            Assert.Equal(1800 - 4 - 8, Boss.bossHP);
            ChongWuPool.Instens.SuoYouChongWu.First(c => c.ShuXing == ShuXing.Feng).XieDaiChongWu();
            Run("press Demons");
            Assert.Equal(1800 - 4 - 8 - 2, Boss.bossHP);
        }

        [Fact]
        public void AWipedPartyEndsAnEliteFightButNotANormalOne()
        {
            // In a normal fight a dead lone hero brings no game over within 2 s. In the elite
            // fight it appears between 0.5 and 1.5 s and clears BossHP_Key, and ZaiLai_Button
            // resets it.
            Enter(heroLevel: 1);
            Kill(Hero1);
            Run("wait 2");
            Assert.False(Shown("GameOver"));

            Enter(nanDu: 1, heroLevel: 1);
            Kill(Hero1);
            Run("wait 0.5");
            Assert.False(Shown("GameOver"));
            Run("wait 1");
            Assert.True(Shown("GameOver"));
            Assert.True(P.IsGameOver);
            Assert.Equal("none", PlayerPrefs.GetString("BossHP_Key", "none"));
            Run("press ZaiLai_Button", "wait 0.2");
            Assert.False(P.IsGameOver);
            Assert.False(Shown("GameOver"));
        }

        [Fact]
        public void AnEliteClearIsRecordedOnItsBossAndOnlyTheFirstClearPaysGems()
        {
            // The boss is forced to 1 HP so one tap kills it. The elite clear sets TongGuan to 1
            // and pays 10 gems without moving GuanKaLevel past 1. A repeat clear shows the panel
            // but pays nothing.
            Enter(nanDu: 1);
            int gems = P.BaoShi;
            Boss.bossHP = 1;
            Run("press Demons", "wait 2.5");
            Assert.Equal(1, BossPool.Instens.SuoYouBoss[0].TongGuan);
            Assert.Equal(gems + 10, P.BaoShi);
            Assert.Equal(1, P.GuanKaLevel);
            Run("press ChongShua_Button", "wait 0.2");
            Boss.bossHP = 1;
            Run("press Demons", "wait 2.5");
            Assert.True(Shown("TongGuanJieMian"));
            Assert.Equal(gems + 10, P.BaoShi);
        }

        [Fact]
        public void TheMachineTapIsRefusedWhenShortOfGemsAndStopsOnADeadBoss()
        {
            // 49 gems are one short of the 50 the machine costs. At 50 it runs, and killing the 1
            // HP boss within 5 s shows the clear panel and deletes the saved HP.
            Enter();
            P.RemoveZuanShi(P.BaoShi - 49);
            Run("click BuyZiDongTap BuyJiQiTap", "wait 1");
            Assert.Contains("[提示] 钻石不足！", Output);
            Assert.Equal(1000, Boss.bossHP);

            P.AddZuanShi(1);
            Run("click BuyZiDongTap BuyJiQiTap");
            Boss.bossHP = 1;
            Run("wait 5");
            Assert.True(Shown("TongGuanJieMian"));
            Assert.Equal("none", PlayerPrefs.GetString("BossHP_Key", "none"));
        }

        [Fact]
        public void OfflineExpNeedsMoreThanFiveMinutesAndStopsAt24Hours()
        {
            long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            // Exactly five minutes away earns no offer; the absence has to be longer.
            PlayerPrefs.SetString("LiXianJiangLi_Time_Key", (now - 5 * 60000).ToString());
            Enter();
            Assert.False(Shown("LiXian"));

            // Fifty hours away are capped at 24 hours, giving 24 × 60 = 1440 EXP and the line for
            // having been away too long.
            PlayerPrefs.SetString("LiXianJiangLi_Time_Key", (now - 50 * 3600000L).ToString());
            Enter();
            Run("click GameManager HuoQuLiXianZiYuan");
            Assert.Equal(24 * 60, P.EXP);
            Assert.StartsWith("你离开太久啦", Text("DuiBai_Text"));
        }

        [Fact]
        public void AchievementTiersCountFromTheLastTargetAndPayOnce()
        {
            Enter();
            // At the seeded 40 taps the first press pays nothing and the card stays at tier 1.
            Run("click GameManager OpenCloseUI ChengJiu", "wait 0.1", "press ChengJiu_01/Button");
            Assert.Equal(1, PlayerPrefs.GetInt("CJ01_Level_Key", 1));
            // 1060 more taps make 1100, enough for two tiers. Two presses pay 2 and then 10, the
            // card then reads 0/10K, and a further press pays nothing.
            for (int i = 0; i < 1060; i++) P.AddTopCiShu();
            int gems = P.BaoShi;
            Run("wait 0.1", "press ChengJiu_01/Button", "wait 0.1", "press ChengJiu_01/Button", "wait 0.1");
            Assert.Equal(gems + 2 + 10, P.BaoShi);
            Assert.Equal("0/10K", Text("ChengJiu_01/JinDu/JinDuText"));
            Run("press ChengJiu_01/Button");
            Assert.Equal(gems + 12, P.BaoShi);
        }

        [Fact]
        public void AnUnbuiltRelicAddsNoCrit()
        {
            Start();
            Heros hero = HeroPool.Instens.SuoYouHero[0];
            // With no relic built, the crit equals the base HeroBaoJi_JB to five places. Loading
            // relic 1 at level 1 raises it above the base.
            Assert.Equal(hero.HeroBaoJi_JB, hero.BaoJi, 5);
            ObscuredPrefs.SetInt("ShenQi01Level_Key", 1);
            ZhuangBeiPool.Instens.ShenQi[0].Load();
            Assert.True(hero.BaoJi > hero.HeroBaoJi_JB);
        }
    }
}
