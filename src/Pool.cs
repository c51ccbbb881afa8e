/*
 * Keeps five separate reuse lists of floating text objects, one per kind of number shown: monster
 * damage, hero damage, boss damage, healing and critical hits. Each Get property hands out the
 * oldest stored object, or instantiates a fresh copy of the matching prefab when its list is
 * empty; each Add method puts an object back at the end. Callers reach the pool through the static
 * Instens, which Awake assigns. The pool only stores and returns objects, so callers must reset or
 * hide them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Pool : MonoBehaviour
{
    /// <summary>
    /// Reads null until some Pool's Awake has run; a second Pool would overwrite it.
    /// </summary>
    public static Pool Instens
    {
        get;
        private set;
    }


    [SerializeField]
    private GameObject demageTextPrefabs;
    [SerializeField]
    private GameObject heroDamageTextPrefabs;
    [SerializeField]
    private GameObject bossDamageTextPrefabs;//BOSS伤害TEXT
    [SerializeField]
    private GameObject healingTextPrefabs;//治愈伤害文本
    [SerializeField]
    private GameObject baoJiTextPrefabs;//暴击伤害文本

    /// <summary>
    /// Reuse lists filled only by the matching Add method; each starts empty and grows only as
    /// texts are handed back.
    /// </summary>
    private List<GameObject> demageTextPool = new List<GameObject>();
    private List<GameObject> herosTextPool = new List<GameObject>();
    private List<GameObject> bossTextPool = new List<GameObject>();
    private List<GameObject> healingTextPool = new List<GameObject>();
    private List<GameObject> baoJiTextPool = new List<GameObject>();



    public void AddDemageText_pool(GameObject t)
    {
        demageTextPool.Add(t);
    }
    /// <summary>
    /// 获取怪物伤害文本
    /// </summary>
    public GameObject GetDemageText
    {
        get
        {
            // Takes from the front so the object returned longest ago is reused first; on an empty
            // list a new instance is made, and it joins the list only once its caller returns it.
            if (demageTextPool.Count > 0)
            {
                GameObject temp = demageTextPool[0];
                demageTextPool.RemoveAt(0);
                return temp;
            }

            return Instantiate(demageTextPrefabs) as GameObject;
        }
    }


    public void AddHeroText_Pool(GameObject t)
    {
        herosTextPool.Add(t);
    }
    /// <summary>
    /// 获取英雄伤害文本
    /// </summary>
    public GameObject GetHerosDemageText
    {
        get
        {
            if (herosTextPool.Count>0)
            {
                GameObject temp = herosTextPool[0];
                herosTextPool.RemoveAt(0);
                return temp;
            }

            return Instantiate(heroDamageTextPrefabs) as GameObject;
        }
    }


    public void AddBossText_Pool(GameObject t)
    {
        bossTextPool.Add(t);
    }
    /// <summary>
    /// 获取BOSS伤害文本
    /// </summary>
    public GameObject GetBossDemageText
    {
        get
        {
            if (bossTextPool.Count > 0)
            {
                GameObject temp = bossTextPool[0];
                bossTextPool.RemoveAt(0);
                return temp;
            }

            return Instantiate(bossDamageTextPrefabs) as GameObject;
        }
    }

    public void AddHealingList_Pool(GameObject t)
    {
        healingTextPool.Add(t);
    }
    /// <summary>
    /// 获取治愈文本
    /// </summary>
    public GameObject GetHealingText
    {
        get
        {
            if (healingTextPool.Count > 0)
            {
                GameObject temp = healingTextPool[0];
                healingTextPool.RemoveAt(0);
                return temp;
            }

            return Instantiate(healingTextPrefabs) as GameObject;
        }
    }

    //添加暴击伤害文本到缓存池
    public void AddBaoJiText_Pool(GameObject g)
    {
        baoJiTextPool.Add(g);
    }
    //获取暴击伤害文本
    public GameObject GetBaoJiText
    {
        get
        {
            if (baoJiTextPool.Count > 0)
            {
                GameObject temp = baoJiTextPool[0];
                baoJiTextPool.RemoveAt(0);
                return temp;
            }

            return Instantiate(baoJiTextPrefabs) as GameObject;
        }
    }
    void Awake()
    {
        Instens = this;

    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
