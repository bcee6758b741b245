using UnityEngine;

public class GrandmaScript : EnemyScript
{
    //heals the wall instead of breaking it
    public override void TouchWall()
    {
        WallManagerScript.instance.HealWall(damage);
        Death();
    }
}
