/*
 * Publishes itself as Instens and loads each listed boss's saved progress in Awake, before any
 * Start, then survives scene loads. Each new pool overwrites Instens.
 */
using UnityEngine;
using System.Collections.Generic;

public class BossPool : MonoBehaviour {
    [SerializeField]
    private List<Boss> suoYouBoss = new List<Boss>();

    public List<Boss> SuoYouBoss {
        get {
            return suoYouBoss;
        }
    }

    public static BossPool Instens {
        get; private set;
    }

    void Awake() {
        Instens = this;

        for (int i = 0; i < suoYouBoss.Count; i++) {
            suoYouBoss[i].Load();
        }
    }
    void Start() {
        DontDestroyOnLoad(gameObject);
    }


}
