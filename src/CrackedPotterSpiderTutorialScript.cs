/*
 * Tutorial spider that moves the tutorial on from phase 3 when it dies.
 */
using UnityEngine;

public class CrackedPotterSpiderTutorialScript : EnemyScript
{
    public override void Move()
    {
        startPosition = rig.position;
        // orthographicSize times aspect is half the view width; with 5 and 2 and a player x of 0,
        // a start x of 14 gives a distance of 4.
        distance = Mathf.Abs(startPosition.x - (PlayerControllerScript.instance.transform.position.x + Camera.main.orthographicSize * Camera.main.aspect));
        StartCoroutine(MoveCorountine());
    }

    public override void Death()
    {
        if (TutorialScript.instance.phase == 3)
        {
            TutorialScript.instance.NextPhase();
        }
        base.Death();
    }
}
