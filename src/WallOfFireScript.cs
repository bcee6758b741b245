/*
 * Spawns each fire letter prefab in order, waitTime seconds apart, as separate spells above the
 * wand, then destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WallOfFireScript : SpellScript
{
    public List<GameObject> fireLetters = new List<GameObject>(); //ruchy czaru
    public float waitTime; //czas oczekiwania pomiędzy ruchami czaru

    public override void Cast()
    {
        rig.position = PlayerControllerScript.instance.wandPosition.position;
        StartCoroutine(SendLetter(0));
    }

    //wyzwalanie ruchu czaru i rekurencyjne wyzwalanie go znowu
    private IEnumerator SendLetter(int index)
    {
        if (index < fireLetters.Count)
        {
            // Each letter rises from the wand position by its prefab's hight.
            Vector2 pos = rig.position + new Vector2(0, fireLetters[index].GetComponent<FireLetterScript>().hight);
            GameObject letter = Instantiate(fireLetters[index], pos, PlayerControllerScript.instance.transform.rotation, SpellManagerScript.instance.transform);
            FireLetterScript letterScript = letter.GetComponent<FireLetterScript>();
            // Scaled by the player's x scale, the same way FanScript scales its waves.
            letter.transform.localScale = PlayerControllerScript.instance.transform.localScale.x * letter.transform.localScale;
            letterScript.Cast();
        }

        yield return new WaitForSeconds(waitTime);
        // Each step starts the next one as a new coroutine; with three letters the spell ends
        // after three waits, and with none it ends after one.
        if (++index < fireLetters.Count)
        {
            StartCoroutine(SendLetter(index));
        }
        else
        {
            DestroySpell();
        }
    }
}
