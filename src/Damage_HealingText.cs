/*
 * Damage text variant that goes back to the healing-text pool.
 */
using UnityEngine;

public class Damage_HealingText : Damage_Text
{

    protected override void DeleteText()
    {
        isStart = false;
        Pool.Instens.AddHealingList_Pool(this.gameObject);
    }

}
