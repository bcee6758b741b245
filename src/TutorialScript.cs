/*
 * Runs the tutorial as numbered phases; other tutorial scripts, and the space key in phase 5, call
 * NextPhase to move it on.
 */
using System.Collections.Generic;
using UnityEngine;

public class TutorialScript : MonoBehaviour
{
    public List<string> tutorialTexts = new List<string>();
    public static TutorialScript instance;
    public int phase;

    private void Start()
    {
        instance = this;
        phase = 0;
        // Needs a non-empty text list and the canvas instance that its Awake sets.
        CanvasGameTutorialScript.tutorialInstance.SetTutorialText(tutorialTexts[0]);
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space) && phase == 5)
        {
            NextPhase();
        }
    }

    public void NextPhase()
    {
        // Spawns depend on the phase being left: leaving 1 spawns the fire elemental, and leaving
        // 2 spawns the spider.
        switch (phase)
        {
            case 1:
                {
                    EnemyHoleScript.instance.CreateEnemy(EnemyTypes.FireElemental);
                    break;
                }
            case 2:
                {
                    EnemyHoleScript.instance.CreateEnemy(EnemyTypes.CrackedPotterSpider);
                    break;
                }
        }

        phase++;
        // With six texts, leaving phase 5 gives phase 6, which has no text, so scene 0 loads.
        if (tutorialTexts.Count > phase)
        {
            CanvasGameTutorialScript.tutorialInstance.SetTutorialText(tutorialTexts[phase]);
        }
        else
        {
            SceneManagerScript.Instance.LoadScene(0);
        }
    }
}
