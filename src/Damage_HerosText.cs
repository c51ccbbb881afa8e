/*
 * Damage text variant that goes back to the hero-text pool.
 */
using UnityEngine;

public class Damage_HerosText : Damage_Text
{

    protected override void DeleteText()
    {
        isStart = false;
        Pool.Instens.AddHeroText_Pool(this.gameObject);
    }

}
