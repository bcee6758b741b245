/*
 * Player controller that also advances the tutorial: the first move ends phase 0 and activating
 * the well ends phase 4, each after the base behaviour.
 */
using UnityEngine;

public class PlayerControllerTutorialScript : PlayerControllerScript
{
    public override void MoveStarted()
    {
        base.MoveStarted();
        if (TutorialScript.instance.phase == 0)
        {
            TutorialScript.instance.NextPhase();
        }
    }

    public override void WellActivated()
    {
        base.WellActivated();
        if (TutorialScript.instance.phase == 4)
        {
            TutorialScript.instance.NextPhase();
        }
    }
}
