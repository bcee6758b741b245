/*
 * Shows the bestiary one enemy per page, reading the text, second text and sprite of the prefab at
 * index in EnemyHoleScript.instance.enemyPrefabs. The previous and next buttons stay enabled only
 * where a page exists in that direction.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ChangePage : MonoBehaviour

{
    public TMP_Text leftEntry;

    public TMP_Text rightEntry;

    public Image visual;

    public Button btnNext;
    public Button btnPrevious;

    public int index;

    /// <summary>
    /// Opens on page 0 with Previous disabled; EnemyHoleScript.instance must already be set when
    /// this object wakes.
    /// </summary>
    private void Awake()
    {
        index = 0;

        if (EnemyHoleScript.instance.enemyPrefabs.Count > index)
        {
            leftEntry.text = EnemyHoleScript.instance.enemyPrefabs[index].GetComponent<EnemyScript>().text;
            rightEntry.text = EnemyHoleScript.instance.enemyPrefabs[index].GetComponent<EnemyScript>().text2;
            visual.sprite = EnemyHoleScript.instance.enemyPrefabs[index].GetComponent<EnemyScript>().spriteRenderer.sprite;
        }

        btnPrevious.interactable = false;
    }

    public void NextPage()
    {
        index++;
        btnPrevious.interactable = true;

        if (EnemyHoleScript.instance.enemyPrefabs.Count > index)
        {
            leftEntry.text = EnemyHoleScript.instance.enemyPrefabs[index].GetComponent<EnemyScript>().text;
            rightEntry.text = EnemyHoleScript.instance.enemyPrefabs[index].GetComponent<EnemyScript>().text2;
            visual.sprite = EnemyHoleScript.instance.enemyPrefabs[index].GetComponent<EnemyScript>().spriteRenderer.sprite;

        }

        // Next is disabled on the last page; with 4 prefabs that is when index reaches 3.
        if (index+1 == EnemyHoleScript.instance.enemyPrefabs.Count)
        {
            btnNext.interactable = false;
        }
    }
    public void PreviousPage()
    {
        // Stepping back always leaves a later page, so Next is enabled again.
        index--;
        btnNext.interactable = true;

        if (EnemyHoleScript.instance.enemyPrefabs.Count > index)
        {
            leftEntry.text = EnemyHoleScript.instance.enemyPrefabs[index].GetComponent<EnemyScript>().text;
            rightEntry.text = EnemyHoleScript.instance.enemyPrefabs[index].GetComponent<EnemyScript>().text2;
            visual.sprite = EnemyHoleScript.instance.enemyPrefabs[index].GetComponent<EnemyScript>().spriteRenderer.sprite;

        }

        if (index == 0)
        {
            btnPrevious.interactable = false;
        }
    }

    /// <summary>
    /// Swaps the visible canvas to the spellbook through GameManagerScript.
    /// </summary>
    public void ChangeToSpellBookButtonClick()
    {
        GameManagerScript.instance.OpenSpellbook();
    }
}
