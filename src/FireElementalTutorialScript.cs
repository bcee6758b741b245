/*
 * Tutorial fire elemental that measures its walk to the view's right edge beside the player, and
 * moves the tutorial on to phase 3 when it dies during phase 2.
 */
using UnityEngine;

public class FireElementalTutorialScript : FireElementalScript
{
    public override void Move()
    {
        startPosition = rig.position;
        distance = Mathf.Abs(startPosition.x - (PlayerControllerScript.instance.transform.position.x + Camera.main.orthographicSize * Camera.main.aspect));
        StartCoroutine(MoveCorountine());
    }

    public override void Death()
    {
        if (TutorialScript.instance.phase == 2)
        {
            TutorialScript.instance.NextPhase();
        }
        base.Death();
    }
}
