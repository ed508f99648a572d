/*
 * On spawn, sets fDeleteDelay to 8 and zeroes fDistanceTotal, then runs the HeroSkill handling.
 */
using UnityEngine;

public class ZhenKongBo : HeroSkill
{
    void OnSpawned()
    {
        fDeleteDelay = 8f;
        fDistanceTotal = 0;
        base.OnSpawned();
    }
}
