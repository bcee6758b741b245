/*
 * Moves the spell in a straight line along +x from a point above the wand, damaging each enemy it
 * touches until the path ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RainbowBongScript : SpellScript
{
    public float spellSpeed = 0.1f; //szybkość ruchu czaru
    public float distancePercent = 10; //odległość ruchu czaru w procentach ekranu
    private Vector2 startPosition; //pierwotna pozycja czaru
    private float distance;
    private IEnumerator moveCorountine; //the running move, so that EndMove stops it

    public override void Cast()
    {
        rig.position = PlayerControllerScript.instance.wandPosition.position + new Vector3(3f, 2f) * (transform.localScale.x / 2);
        Move();
    }

    public void Move()
    {
        startPosition = rig.position;
        // Path length is a percentage of the full view width: size 5, aspect 1.6 and 10 percent
        // give 1.6 units.
        distance = Camera.main.orthographicSize * 2 * Camera.main.aspect * distancePercent / 100;
        StartCoroutine(moveCorountine = MoveCorountine());
    }

    private IEnumerator MoveCorountine()
    {
        float d = 0;
        while (d < distance)
        {
            Vector2 newPosition = startPosition + new Vector2(d, 0);
            rig.MovePosition(newPosition);
            yield return null;
            // Distance grows by spellSpeed units per second, so 1.6 units at 0.1 take 16 seconds.
            d += Time.deltaTime * spellSpeed;
        }

        rig.MovePosition(startPosition + new Vector2(distance, 0));
        EndMove();
    }

    private void EndMove()
    {
        StopCoroutine(moveCorountine);
        DestroySpell();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Hits never end the spell, so it passes through and can hurt several enemies.
        if (collision.gameObject.tag == "Enemy")
        {
            collision.gameObject.GetComponent<EnemyScript>().GetDamage(damage, spellType);
        }
    }
}
