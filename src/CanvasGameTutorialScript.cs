/*
 * Keeps the tutorial text label and a static instance, which Awake sets so that TutorialScript can
 * use it from its Start.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class CanvasGameTutorialScript : MonoBehaviour
{
    public TextMeshProUGUI tutorialText;

    public static CanvasGameTutorialScript tutorialInstance;

    public void Awake()
    {
        tutorialInstance = this;
    }

    public void SetTutorialText(string text)
    {
        tutorialText.text = text;
    }
}
