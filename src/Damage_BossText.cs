/*
 * Damage text variant that goes back to the boss-text pool.
 */
using UnityEngine;

public class Damage_BossText : Damage_Text
{

    protected override void DeleteText()
    {
        isStart = false;
        Pool.Instens.AddBossText_Pool(this.gameObject);
    }

}
