/*
 * Spawns every wind prefab as a separate spell near the wand, casts each one, then destroys the
 * fan after one second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FanScript : SpellScript
{
    public List<GameObject> windPrefabs = new List<GameObject>(); //wszystkie fale wiatru jakie mogą się stworzyć

    public override void Cast()
    {
        rig.position = PlayerControllerScript.instance.wandPosition.position;
        SendWinds();
    }

    //wysyła wszystkie fale w kierunek gracza
    private void SendWinds()
    {
        for (int i = 0; i < windPrefabs.Count; i++)
        {
            // All waves start at one point, offset by the fan's scale from the wand position that
            // Cast set.
            Vector2 pos = rig.position + new Vector2(transform.localScale.x * 3, transform.localScale.y / 2);
            GameObject wind = Instantiate(windPrefabs[i], pos, PlayerControllerScript.instance.transform.rotation, SpellManagerScript.instance.transform);
            SpellScript windScript = wind.GetComponent<SpellScript>();
            // Multiplies the wave's whole scale by the player's x scale, so a negative value
            // changes the sign of every axis.
            wind.transform.localScale = PlayerControllerScript.instance.transform.localScale.x * wind.transform.localScale;
            windScript.Cast();
        }
        StartCoroutine(DestroyFan());
    }

    private IEnumerator DestroyFan()
    {
        // Waves are parented to SpellManagerScript, not to the fan, so they outlive it.
        yield return new WaitForSeconds(1f);
        DestroySpell();
    }
}
