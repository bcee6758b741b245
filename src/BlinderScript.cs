/*
 * Shows the shared blinder object from CanvasGameScript for blindTime seconds, then hides it and
 * destroys this spell.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BlinderScript : SpellScript
{
    /// <summary>
    /// Seconds between showing and hiding the blinder.
    /// </summary>
    public float blindTime; //czas wyłączenia ekranu

    public override void Cast()
    {
        StartCoroutine(Blind()); //włączenie wyłączenia ekranu na określony czas
    }

    private IEnumerator Blind()
    {
        CanvasGameScript.instance.blinder.gameObject.SetActive(true);

        yield return new WaitForSeconds(blindTime);

        CanvasGameScript.instance.blinder.gameObject.SetActive(false);
        DestroySpell();
    }
}
