using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BallLightningScript : SpellScript
{
    public float attackTime = 1; //czas ataku
    public int maxCount = 1; //maksymalna liczba ataków
    private int count; //statystyka do ataków
    public List<EnemyScript> enemies = new List<EnemyScript>(); //każdy potwór w zasięgu

    public override void Cast()
    {
        // Spawns the ball one half screen width to the right of the player, at the player's
        // height, so it covers ground ahead of the player.
        rig.position = PlayerControllerScript.instance.transform.position + new Vector3(Camera.main.orthographicSize * Camera.main.aspect, 0, 0);
        StartCoroutine(Attack());
    }

    private IEnumerator Attack()
    {
        StartCoroutine(ChangeColor());
        // Drops entries for enemies that were destroyed while still inside the trigger, so
        // GetDamage is never called on a destroyed object.
        enemies.RemoveAll(e => e == null); //usuwanie z listy nullów gdyby przeciwnik umarł ale nie wyszedł z kolidera
        for (int i = 0; i < enemies.Count; i++)
        {
            enemies[i].GetDamage(damage, spellType); //zadawanie obrażeń do wszystkich
        }
        yield return new WaitForSeconds(attackTime);
        count++;
        //powtórzenie ataku lub zniszczenie
        if (count < maxCount)
        {
            StartCoroutine(Attack());
        }
        else
        {
            DestroySpell();
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Enemy")
        {
            // Touching enemies are stored, not damaged here; damage is only dealt on each Attack
            // pass.
            enemies.Add(collision.gameObject.GetComponent<EnemyScript>());
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Enemy")
        {
            enemies.Remove(collision.gameObject.GetComponent<EnemyScript>());
        }
    }

    //żółte na ułamek sekundy
    private IEnumerator ChangeColor()
    {
        // GetComponent is called again on each colour change, so a SpriteRenderer must be present
        // on this object.
        GetComponent<SpriteRenderer>().color = Color.yellow;
        yield return new WaitForSeconds(0.2f);
        GetComponent<SpriteRenderer>().color = Color.white;
    }
}
