/*
 * Counts fills up to requiredCount and shows the progress as the fill of its own Image.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class VialScript : MonoBehaviour
{
    public Image imageFill;
    public List<EnemyTypes> requiredTypes;
    int count;
    public int requiredCount = 1;


    void Start()
    {
        imageFill = GetComponent<Image>();
    }

    void Update()
    {

    }

    public void Fill()
    {
        if (count < requiredCount)
        {
            count++;
            // The cast to float makes 1 of 4 give 0.25 rather than 0.
            imageFill.fillAmount = (float)count / requiredCount;
        }
    }

    public bool Full()
    {
        // A requiredCount of zero or less reads as full from the start.
        if (count >= requiredCount)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
}
