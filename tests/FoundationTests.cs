/*
 * Covers the start-up path and then the player data rules. The first tests go through naming, the
 * title screen and the loading scene, using Start and text commands. The clock test points
 * TimeGetter first at an unreachable port, then at a server that returns an empty page, then at
 * the real time server. It checks that the time stays at -1 until a real time arrives and then
 * counts on. The remaining tests call PlayerDataModel directly and use PlayerDataModel.Init to
 * read saved values back.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    // Naming, title, loading, the network clock; then PlayerDataModel's rules.
    public class FoundationTests : GameTest
    {
        [Fact]
        public void NewPlayerNamesHimselfAndASavedNameSkipsTheScreen()
        {
            Start();
            // The name is read before confirming so it can be compared with what gets saved.
            Run("wait 1", "press SuiJi_Button", "click SheZhiNiCheng SetXingBie 1");
            string shown = Find<Text>("NiCheng_Text").text;
            Run("press QueDing_Button", "wait 0.1");
            Assert.Equal("Level_00", Engine.SceneName);
            Assert.Equal(shown, (string)PlayerData.GetInstance().PlayerName);
            Assert.Equal(1, (int)PlayerData.GetInstance().PlayerXingBie);

            // Resetting without deleting the save folder acts as a restart, and the saved name
            // sends the game straight to Level_00.
            Engine.Reset();
            Start();
            Run("wait 0.1");
            Assert.Equal("Level_00", Engine.SceneName);
            Assert.DoesNotContain("Exception", Output);
        }

        [Fact]
        public void TitleShowsTheVersionOffersTheSkipAndGoesOnToLoading()
        {
            // This is stored before Start because the title reads it while building and then mutes
            // its BGM source.
            ObscuredPrefs.SetInt("JingYin_Key", 1);
            PlayerData.GetInstance().SetPlayerName("勇者");
            Start();
            Run("wait 0.1");
            Assert.Equal("Level_00", Engine.SceneName);
            Assert.Equal("版本：" + PlayerDataModel.GetInstance().banBenHao, Find<Text>("BanBen_Text").text);
            Assert.True(Host.Kit.Get<AudioSource>(Find<ZhuJieMian>("ZhuJieMian"), "BGM").mute);
            // The skip button is hidden at first. After 6 more seconds it shows, and pressing it
            // reaches the map one second later.
            Run("press TiaoGuo_Button");
            Assert.Contains("TiaoGuo_Button is hidden", Output);
            Run("wait 6.1", "press TiaoGuo_Button", "wait 1");
            Assert.Equal("Level_GuanKa", Engine.SceneName);
        }

        [Fact]
        public void LoadingGoesToTheMapWhenNoStageIsChosen()
        {
            PlayerData.GetInstance().SetPlayerName("勇者");
            Start();
            Engine.LoadSceneNow("Level_Loading");
            Run("wait 0.1");
            Assert.Equal("Level_GuanKa", Engine.SceneName);
        }

        [Fact]
        public void ClockIsMinusOneUntilTheServerAnswersThenCountsOnByFrameTime()
        {
            // Nothing listens on port 1 of the loopback, so every request fails and the time stays
            // at -1.
            Environment.SetEnvironmentVariable("TIME_URL", "http://127.0.0.1:1/");
            Start();
            Run("wait 1");
            Assert.Equal(-1, TimeGetter.Instance.Time);

            // A server that answers with an empty page, not a time: the clock stays unset and asks
            // again.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            string url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            HttpListener page = new HttpListener();
            page.Prefixes.Add(url);
            page.Start();
            // Each request gets an empty response with the default status, a reply that carries no
            // time.
            Task.Run(() => { while (true) page.GetContext().Response.Close(); });
            Host.Kit.Set(TimeGetter.Instance, "timeUrl", url);
            Run("wait 10");
            page.Close();
            Assert.Equal(-1, TimeGetter.Instance.Time);

            Host.Kit.Set(TimeGetter.Instance, "timeUrl", "http://127.0.0.1:" + TimeServerPort + "/");
            Run("wait 10");
            long now = System.DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            long first = TimeGetter.Instance.Time;
            // This accepts a time from 15 s behind to 1 s ahead of the real clock.
            Assert.InRange(first, now - 15000, now + 1000);
            Run("wait 2");
            // Waiting two seconds must add 2000 ms, give or take 100.
            Assert.InRange(TimeGetter.Instance.Time - first, 1900, 2100);

            // The battle's first dialogue pauses the game (time scale 0); the clock goes on.
            P.LoadLevel_Int = 1;
            P.SaveLoadLevel();
            Engine.LoadSceneNow("Level_Loading");
            // Stage 1 is saved as the chosen stage, so loading starts the battle. After 1.1 s its
            // first dialogue has set timeScale to 0.
            Run("wait 1.1");
            Assert.Equal(0f, Time.timeScale);
            first = TimeGetter.Instance.Time;
            Run("wait 2");
            // The same 2000 ± 100 ms advance while timeScale is 0 means the clock's steps must not
            // follow the game's time scale.
            Assert.InRange(TimeGetter.Instance.Time - first, 1900, 2100);
        }

        [Fact]
        public void CurrenciesAreAddedRemovedAndKeptAcrossANewInit()
        {
            PlayerDataModel p = PlayerDataModel.GetInstance();
            // The starting gem count is read rather than assumed.
            int gems = p.BaoShi;
            p.AddJingYan(500); p.RemoveJingYan(200);
            p.AddZuanShi(50); p.RemoveZuanShi(20);
            p.AddMuChai(300); p.RemoveMuCai(100);
            p.AddKuangShi(400); p.RemoveKuangShi(150);
            p.AddSiLiao(8); p.RemoveSiLiao(3);
            p.AddYaoShi(4); p.RemovYaoShi(1);
            p.AddJinHuaShi(ShuXing.Huo, 6); p.RemoveJinHuaShi(ShuXing.Huo, 2);
            // Init reads the saved values back, so each sum below proves an Add or Remove
            // persisted. EXP is 500 − 200 = 300, gems are +50 − 20 = +30, wood is 300 − 100 = 200
            // and ore is 400 − 150 = 250. Feed is 8 − 3 = 5, keys are 4 − 1 = 3 and Huo stones are
            // 6 − 2 = 4, while Shui stones stay at 0.
            PlayerDataModel.Init();
            p = PlayerDataModel.GetInstance();
            Assert.Equal(300, p.EXP);
            Assert.Equal(gems + 30, p.BaoShi);
            Assert.Equal(200, p.MuCaiShuLiang);
            Assert.Equal(250, p.KuangShiShuLiang);
            Assert.Equal(5, p.ChongWuSiLiao);
            Assert.Equal(3, p.DaoZeiYaoShi);
            Assert.Equal(4, p.JinHuaShi(ShuXing.Huo));
            Assert.Equal(0, p.JinHuaShi(ShuXing.Shui));
        }

        [Fact]
        public void CurrenciesStopAtTheirCaps()
        {
            Start();
            PlayerDataModel p = PlayerDataModel.GetInstance();
            // Adding the full cap on top of the starting gems overshoots it, and the other three
            // go 5 over. Each total must clamp at its cap.
            p.AddZuanShi(p.BaoShi_Max);
            p.AddMuChai(p.FaMuChangKuCun_Max + 5);
            p.AddKuangShi(p.KuangShiChangKuCun_Max + 5);
            p.AddSiLiao(p.ChongWuSiLiao_Max + 5);
            Assert.Equal(p.BaoShi_Max, p.BaoShi);
            Assert.Equal(p.FaMuChangKuCun_Max, p.MuCaiShuLiang);
            Assert.Equal(p.KuangShiChangKuCun_Max, p.KuangShiShuLiang);
            Assert.Equal(p.ChongWuSiLiao_Max, p.ChongWuSiLiao);
        }

        [Fact]
        public void PanDuanIntMinTakesTheSmallest()
        {
            PlayerDataModel p = PlayerDataModel.GetInstance();
            // Both the argument-list form and the array form return the smallest value, negatives
            // included.
            Assert.Equal(3, p.PanDuanIntMin(5, 3, 9));
            Assert.Equal(-2, p.PanDuanIntMin(new[] { 4, -2 }));
        }

        [Fact]
        public void HumanReadableByteCountShortensBigNumbers()
        {
            Assert.Equal("999", PlayerDataModel.humanReadableByteCount(999));
            // 1234 becomes 1.2K, keeping one decimal.
            Assert.Equal("1.2K", PlayerDataModel.humanReadableByteCount(1234));
            // 999999 gives 999.9K rather than 1000.0K, so the decimal is cut off, not rounded up.
            Assert.Equal("999.9K", PlayerDataModel.humanReadableByteCount(999999));
            // Whole values drop the decimal: 5000000 gives 5M, not 5.0M.
            Assert.Equal("5M", PlayerDataModel.humanReadableByteCount(5000000));
            Assert.Equal("1.5B", PlayerDataModel.humanReadableByteCount(1500000000));
        }
    }
}
