/*
 * Moves the spell from the wand along +x for a share of the view width, damaging the first enemy
 * it touches and destroying itself then or at the path's end.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WaterMelonScript : SpellScript
{
    public float spellSpeed = 0.1f; //szybkość ruchu czaru
    public float distancePercent = 10; //odległość ruchu czaru w procentach ekranu
    private Vector2 startPosition; //pierwotna pozycja czaru
    private float distance;
    private IEnumerator moveCorountine; //the running move, so that EndMove stops it

    public override void Cast()
    {
        rig.position = PlayerControllerScript.instance.wandPosition.position;
        Move();
    }

    public void Move()
    {
        startPosition = rig.position;
        // With a view size of 5, aspect 1.6 and 10 percent, distance is 16 times 0.1, or 1.6
        // units.
        distance = Camera.main.orthographicSize * 2 * Camera.main.aspect * distancePercent / 100;
        StartCoroutine(moveCorountine = MoveCorountine());
    }

    //porusza czar o wartość 
    private IEnumerator MoveCorountine()
    {
        float d = 0;
        while (d < distance)
        {
            Vector2 newPosition = startPosition + new Vector2(d, 0);
            rig.MovePosition(newPosition);
            yield return null;
            d += Time.deltaTime * spellSpeed;
        }

        // The loop's last position falls short of the end, so this snaps to it exactly.
        rig.MovePosition(startPosition + new Vector2(distance, 0));
        EndMove();
    }

    private void EndMove()
    {
        // The stored coroutine is stopped so that a hit mid-move also ends the movement loop.
        StopCoroutine(moveCorountine);
        DestroySpell();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Enemy")
        {
            collision.gameObject.GetComponent<EnemyScript>().GetDamage(damage, spellType);
            EndMove();
        }
    }
}
