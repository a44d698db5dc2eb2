/*
 * Spawns one floating hit marker per damage entry, scattered around its position, and numbers
 * crits so that each gets a larger timing value.
 */
using UnityEngine;
using System.Collections.Generic;

public class HItMainContoller : MonoBehaviour
{
    /// <summary>
    /// Set in Start, so calls through instance work only after this object has started.
    /// </summary>
    public static HItMainContoller instance;

    int critcount = 0;
    int damagecount = 0;

    int left;
    int right;

    // Use this for initialization
    void Start()
    {
        instance = this;
    }

    public void ShowDamage(List<SystemStruct.Damage> list)
    {
        critcount = 0;
        damagecount = 0;

        int[] offsets = { -60, -50, -40, -30, -20, -10, 0, 10, 20, 30, 40, 50, 60 };
        // Seed 12 is fixed, so every call scatters its markers in the same sequence of offsets.
        System.Random rd = new System.Random(12);

        for (int i = 0; i < list.Count; i++)
        {
            SystemStruct.Damage item = list[i];
            GameObject hitobj = NGUITools.AddChild(GameUIController.instance.UIHint, NetworkResources.GetInstance().UIBundle.LoadAsset("HitObj", typeof(GameObject)) as GameObject);
            // An index from 0 to 12 picks an offset from -60 to 60 in steps of 10 on each axis.
            int offsetX = offsets[rd.Next(0, 13)];
            int offsetY = offsets[rd.Next(0, 13)];
            Vector3 addpos = new Vector3(item.pos.x + offsetX, item.pos.y + offsetY, item.pos.z);
            HitContoller hc = hitobj.GetComponent<HitContoller>();
            hc.isCrit = item.isCrit;
            hc.pos = addpos;
            hc.isMiss = item.damageValue==0?true:false;
            hc.isSurmount = item.isSurmount;
            hc.isSelfSurmount = item.isSelfSurmount;
            // Each crit gets 0.25 times the number of crits before it, so 0, 0.25, 0.5 in order;
            // all other entries get 0.25.
            if (item.isCrit && !item.isMiss)
            {
                hc.SettingHit(item.attackerProperty, item.damageValue, 0.25f * critcount);
                critcount++;
            }
            else
            {
                hc.SettingHit(item.attackerProperty, item.damageValue, 0.25f);
            }
        }
    }
}
