/*
 * Keeps one pool alive across scenes. A second instance destroys its GameObject before loading
 * anything, while the first publishes itself as Instens and loads each hero's saved level and
 * choices in Awake.
 */
using System.Collections.Generic;
using UnityEngine;

public class HeroPool : MonoBehaviour {

    [SerializeField]
    private List<Heros> suoYouHero=new List<Heros>();

    public List<Heros> SuoYouHero {
        get {
            return suoYouHero;
        }
    }

    public static HeroPool Instens { get; private set; }



    void Awake() {
        if (Instens != null && Instens != this) { Destroy(gameObject); return; }
        Instens = this;
        
        for (int i = 0; i < suoYouHero.Count; i++) {
            suoYouHero[i].Load();
        }
    }
    void Start() {
        DontDestroyOnLoad(gameObject);
    }



}
