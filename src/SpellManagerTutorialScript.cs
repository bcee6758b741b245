/*
 * Spell manager whose cast handler ends tutorial phase 1 after the base behaviour.
 */
using UnityEngine;

public class SpellManagerTutorialScript : SpellManagerScript
{
    public override void SpellCasted()
    {
        base.SpellCasted();
        if (TutorialScript.instance.phase == 1)
        {
            TutorialScript.instance.NextPhase();
        }
    }
}
