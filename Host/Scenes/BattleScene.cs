using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.StandIn;
using static Host.Kit;

namespace Host
{
    // Level_01, the battle scene. Under Canvas: the boss "Demons" (Demons_Image), the six hero
    // slots Hero_01..06 (shown when owned) and hero 6's water elementals ShuiYuanSu_0..5,
    // "GameManager" (GameManager, GameGUI), the panels GameGUI opens (FuHuo, GuangGaoZheZhao,
    // GameOver, TongGuanJieMian, LiXian), the dialogue "DuiBai" with the tutorial Take_01, the
    // emergency quest RenWu, and GongNeng, the function buttons (shown after the tutorial): the
    // upgrade rows UP_Tap and UP_Hero01..06, BuyZiDongTap, FreeZuanShi, and the closed panels
    // ChengJiu (the achievement cards and RenWu_ChangGui), SheZhi (SheZhiMusic, SheZhiTeXiao),
    // ShuChuLieBiao and FuZhuangUI, the older skin panel of the hero slots (FuZhuangManager with
    // FuZhuang_H_P, hero H's skin P from 0, their buy buttons GouMai_N and Button_ZhuangBei).
    // The buttons the code holds or finds carry the listener the inspector gave them (Wire).
    public static class BattleScene
    {
        // Animation events of this scene (see AnimationEvents): the chest comes out of the dead boss.
        public static readonly (string trigger, Type type, string method, float delay)[] Events =
        {
            ("DeadDongHua", typeof(DemonsManager), "BaoXiangChuXian", 1f),
        };

        // One card of each achievement, with its tier targets (rewards 2, 10, 100 gems). A tier counts
        // beyond the targets before it, so the stage card's third tier (1 + 10 + 38) is all 49 stages.
        private static readonly (Type type, long[] targets)[] cards =
        {
            (typeof(ChengJiu_01), new long[] { 100, 1000, 10000 }), (typeof(ChengJiu_02), null), (typeof(ChengJiu_03), null),
            (typeof(ChengJiu_04), new long[] { 1, 10, 38 }), (typeof(ChengJiu_05), new long[] { 10, 30, 99 }),
            (typeof(ChengJiu_ChongWu), null), (typeof(ChengJiu_HeCheng), null), (typeof(ChengJiu_HeiShi), null),
            (typeof(ChengJiu_JingLing), null), (typeof(ChengJiu_LianHei), null), (typeof(ChengJiu_LianJi), new long[] { 10, 50, 100 }),
            (typeof(ChengJiu_MiMi), null), (typeof(ChengJiu_PaiQian), null), (typeof(ChengJiu_PiFu), null), (typeof(ChengJiu_ShenQi), null),
            (typeof(ChengJiu_ShengChan), null), (typeof(ChengJiu_ShengMingShu), null), (typeof(ChengJiu_YaoShi), null),
            (typeof(ChengJiu_ZhanLi), new long[] { 100, 1000, 10000 }), (typeof(ChengJiu_ZhuangBei), null),
        };

        public static void Build()
        {
            List<GameObject> kept = Engine.AllObjects().ToList();
            GameObject canvas = Obj("Canvas");
            canvas.AddComponent<Canvas>();
            Make<GameCenterExample>("GameCenterExample", null);
            Make<UnityAdsExample>("UnityADS", null);
            Make<VungleADS>("VungleADS", null);
            Make<Pool>("Pool", null,
                "demageTextPrefabs", Make<Damage_Text>("Damage_Text", null, "lifeTime", 1f).gameObject,
                "heroDamageTextPrefabs", Make<Damage_HerosText>("Damage_HerosText", null, "lifeTime", 1f).gameObject,
                "bossDamageTextPrefabs", Make<Damage_BossText>("Damage_BossText", null, "lifeTime", 1f).gameObject,
                "healingTextPrefabs", Make<Damage_HealingText>("Damage_HealingText", null, "lifeTime", 1f).gameObject,
                "baoJiTextPrefabs", Make<Damage_BaoJi_Text>("Damage_BaoJi_Text", null, "lifeTime", 1f).gameObject);
            GameObject beiJing = Obj("BeiJing_Image", canvas);
            Obj("BossXueTiao_Image", canvas);
            Obj("BossGongJiTiao_Image", canvas);

            // The boss, the hero slots and the elementals.
            GameObject demons = Obj("Demons", canvas);
            GameObject[] slots = Enumerable.Range(1, 6).Select(i => Obj("Hero_" + i.ToString("00"), canvas, false)).ToArray();
            GameObject[] yuanSu = Many<GameObject>("ShuiYuanSu", canvas, 6);
            GameObject fuHuo = Obj("FuHuo", canvas, false);
            Button fuHuoButton = Btn("FuHuo_Button", fuHuo);
            DemonsManager boss = Add<DemonsManager>(demons, "bossImageGO", Obj("Demons_Image", demons), "beiJingImage", beiJing.GetComponent<Image>(),
                "hero01", slots[0], "hero02", slots[1], "hero03", slots[2], "hero04", slots[3], "hero05", slots[4], "hero06", slots[5]);
            Wire(demons, boss);
            for (int i = 0; i < 12; i++)
            {
                GameObject go = i < 6 ? slots[i] : yuanSu[i - 6];
                go.tag = i < 6 ? "Hero" : "YuanSu";
                go.SetActive(false);
                JiNeng[] jiNeng = HeroPool.Instens.SuoYouHero[Math.Min(i, 6)].JiNeng;
                HeroManager hero = Add<HeroManager>(go, "heroID", Math.Min(i + 1, 7), "heroGO", slots, "demons", demons, "fuHuoButton", fuHuoButton,
                    "fuHuoTime", 30f, "buf_Du_Damage", 1L, "buf_TunShi_Damage", 1L, "shuiYuanSuGO", i == 5 ? yuanSu : new GameObject[0],
                    "JiNengName", jiNeng.Select(j => GetJiNengXinXi.Instens().JiNengName(j)).ToArray());
                hero.UI_JiNengXuanZe.SetActive(false);
                Wire(go, hero);
                // The status icons show while their state lasts.
                foreach (FieldInfo f in Engine.SerializedFields(typeof(HeroManager)).Where(f => f.Name.StartsWith("icon_"))) ((GameObject)f.GetValue(hero)).SetActive(false);
                if (i >= 6) continue;
                // A hero's skill button (shown when the rage bar is full) and the skill choice.
                GameObject jiNengButton = Obj("JiNeng_Button01", go);
                Set(hero, "jiNengButton01_GO", jiNengButton);
                Wire(jiNengButton, hero, "OpenJiNengXuanZe");
                Btn("JiNeng_1", hero.UI_JiNengXuanZe).onClick.AddListener(() => hero.ShiFangJiNeng(1));
                Btn("JiNeng_2", hero.UI_JiNengXuanZe).onClick.AddListener(() => hero.ShiFangJiNeng(2));
                Wire(Obj("GuanBi_Button", hero.UI_JiNengXuanZe), hero, "CloseJiNengXuanZe");
            }
            Obj("TX_Text", canvas);

            // The function buttons (the upgrade rows first: the tutorial holds hero 1's).
            GameObject gongNengAnNiu = Obj("GongNeng", canvas, false);
            GameObject shengJi = Obj("ShengJi", gongNengAnNiu);
            GameObject gameManager = Obj("GameManager", canvas);
            UP_Tap upTap = Make<UP_Tap>("UP_Tap", shengJi, "itemName", "麒麟臂", "itemCost_JiBen", 10L, "coefficient", 2L, "gameManagerGO", gameManager,
                "shengJiGo", Make<UpgradePrompt>("ShengJi_TiShi", shengJi).gameObject);
            Wire(Obj("Button", upTap.gameObject), upTap);
            for (int i = 1; i <= 6; i++)
            {
                Heros hero = HeroPool.Instens.SuoYouHero[i - 1];
                UP_Heros up = Make<UP_Heros>("UP_Hero" + i.ToString("00"), shengJi, "HeroCode", i, "HeroName", hero.ShengWuName, "jieSuoJiaGe", hero.NeedZuanShi,
                    "HeroGo", slots[i - 1], "demonsGO", demons, "shengJiGo", Make<UpgradePrompt>("ShengJi_TiShi", shengJi).gameObject);
                Wire(Obj("Button", up.gameObject), up);
            }

            // GameManager with GameGUI and their panels, the dialogue and the tutorial.
            GameObject duiBai = Make<DuiBaiManager>("DuiBai", canvas).gameObject;
            // The dialogue box (with Button_Next) shows while a line does (AnimationEvents).
            Obj("NeiRong", duiBai, false);
            GameObject take = Make<Take_01>("Take_01", canvas, "UPHero01GO", Engine.Lookup("UP_Hero01", false), "demonsGO", demons,
                "hero01", slots[0], "GongNengAnNiu", gongNengAnNiu, "nextButtonGO", duiBai.transform.Find("NeiRong/Button_Next").gameObject,
                "Canvas_GO", canvas).gameObject;
            GameObject liXian = Obj("LiXian", canvas, false);
            Label("LiXian_Text", liXian, "离线奖励");
            Add<GameManager>(gameManager, "heroGO", slots, "duiBai01GO", take, "gongNengAnNiuGo", gongNengAnNiu, "liXianLiQuGO", liXian);
            GameObject jiangLi = Obj("TongGuanJieMian", canvas, false);
            Add<TongGuanJieMian>(jiangLi);
            Make<ZiDongShua>("ChongShua_Button", jiangLi, "buttonID", 0);
            GameObject gameOver = Obj("GameOver", canvas, false);
            Label("GameOver_Text", gameOver, "全军覆没");
            Make<ZiDongShua>("ZaiLai_Button", gameOver, "buttonID", 1);
            Add<GameGUI>(gameManager, "tiShiUI", TiShi("TiShi", canvas, "TiShi_Text"), "GuangGaoZheZhaoGO", Obj("GuangGaoZheZhao", canvas, false),
                "fuHuo", fuHuo, "fuHuoButton", fuHuoButton, "gameOverGO", gameOver);
            TiShi("TiShi_01", canvas, "TiShi_01_Image/TiShi_01_Text");
            GameObject renWu = Make<RenWuManager>("RenWu", canvas, "gameManagerGo", gameManager, "demonsManagerGo", demons,
                "hero01Go", slots[0], "hero02Go", slots[1], "hero03Go", slots[2], "hero04Go", slots[3], "hero05Go", slots[4], "hero06Go", slots[5]).gameObject;
            Wire(Obj("Button_FangQi", renWu), renWu.GetComponent<RenWuManager>(), "RenWuShiBai");

            Make<BuyZiDongTap>("BuyZiDongTap", gongNengAnNiu, "jiaGe", 50);
            GameObject free = Obj("FreeZuanShi", gongNengAnNiu);
            Wire(free, Add<FreeZuanShi>(free, "jieMianID", 2, "freenZuanShiButton", free.AddComponent<Button>()), "GuanKanGuangGao");
            Make<GGCiShuXianShi>("GGCiShuXianShi", gongNengAnNiu);
            Make<ChongWuZhanDou>("ChongWuZhanDou", canvas);

            GameObject chengJiu = Obj("ChengJiu", gongNengAnNiu, false);
            RenWu_ChangGui changGui = Make<RenWu_ChangGui>("RenWu_ChangGui", chengJiu, "gamemanagerGO", gameManager);
            Wire(Obj("Button", changGui.gameObject), changGui);
            foreach (var (type, targets) in cards)
            {
                Component card = Obj(type.Name, chengJiu).AddComponent(type);
                Wire(Obj("Button", card.gameObject), card);
                long[] t = targets ?? new long[] { 1, 10, 50 };
                object[] values =
                {
                    "gameManagerGO", gameManager, "gamemanagerGO", gameManager, "renWuGO", renWu, "heroGO", slots[0], "heroID", 1,
                    "shenQiID", 1, "shengChanID", 1, "zongMuBiao01", t[0], "zongMuBiao02", t[1], "zongMuBiao03", t[2],
                    "jiangLi01", 2, "jiangLi02", 10, "jiangLi03", 100,
                };
                for (int i = 0; i < values.Length; i += 2)
                {
                    if (FindField(type, (string)values[i]) != null) Set(card, (string)values[i], values[i + 1]);
                }
            }
            GameObject sheZhi = Obj("SheZhi", gongNengAnNiu, false);
            Make<SheZhiMusic>("SheZhiMusic", sheZhi);
            Make<SheZhiTeXiao>("SheZhiTeXiao", sheZhi);
            GameObject shuChu = Obj("ShuChuLieBiao", gongNengAnNiu, false);
            Label("ShuChu_Title", shuChu, "输出榜");
            string[] rows = { "tap", "hero01", "hero02", "hero03", "hero04", "hero05", "hero06" };
            object[] shuChuFields = rows.SelectMany(r =>
            {
                GameObject row = Obj("ShuChu_" + r, shuChu);
                return new object[] { r + "ShuChuGO", row, r + "Text", Label("Text", row) };
            }).ToArray();
            Add<ShuChuLieBiao>(shuChu, shuChuFields);
            GameObject fuZhuang = Obj("FuZhuangUI", gongNengAnNiu, false);
            Button zhuangBeiButton = Btn("Button_ZhuangBei", fuZhuang);
            Button[] gouMai = new Button[18];
            for (int h = 1; h <= 6; h++)
            {
                for (int p = 0; p < 3; p++)
                {
                    int id = (h - 1) * 3 + p + 1;
                    gouMai[id - 1] = Btn("GouMai_" + id, fuZhuang);
                    FuZhuangAnNiu anNiu = Make<FuZhuangAnNiu>("FuZhuang_" + h + "_" + p, fuZhuang, "fuZhuangGO", fuZhuang, "heroGO", slots[h - 1],
                        "fuZhuangId", p, "bianHaoID", id, "heroID", h, "gouMaiButtonID", id, "zhuangBeiButton", zhuangBeiButton);
                    gouMai[id - 1].onClick.AddListener(anNiu.GouMai);
                    Wire(anNiu.gameObject, anNiu);
                }
            }
            Add<FuZhuangManager>(fuZhuang, "buyButtonShuZu", gouMai);

            // Missing art: blank sprites and sounds for the arrays the code indexes.
            foreach (MonoBehaviour mb in Engine.AllObjects().Except(kept).SelectMany(g => g.GetComponents<MonoBehaviour>()).Where(m => !Engine.IsEngineComponent(m.GetType())))
            {
                foreach (FieldInfo f in Engine.SerializedFields(mb.GetType()).Where(f => f.FieldType == typeof(Sprite[]) || f.FieldType == typeof(AudioClip[])))
                {
                    if (((Array)f.GetValue(mb)).Length == 0) Set(mb, f.Name, Enumerable.Range(0, 4).Select(i => Engine.Asset(f.FieldType.GetElementType(), f.Name)).ToArray());
                }
            }
        }

        // The button on go (added where missing) wired to METHOD of c, as the inspector wires it.
        private static void Wire(GameObject go, Component c, string method = "OnClick")
        {
            go.GetComponent<Button>().onClick.AddListener((UnityAction)Delegate.CreateDelegate(typeof(UnityAction), c, method));
        }
    }
}
