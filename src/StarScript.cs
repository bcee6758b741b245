using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StarScript : SpellScript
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
        distance = Camera.main.orthographicSize * 2 * Camera.main.aspect * distancePercent / 100;
        StartCoroutine(moveCorountine = MoveCorountine());
    }

    //porusza czar o wartość 
    private IEnumerator MoveCorountine()
    {
        float d = 0;
        while (d < distance)
        {
            // Path is a parabola: x = d squared / 2, y = d, e.g. d = 2 gives an offset of (2, 2).
            Vector2 newPosition = startPosition + new Vector2(Mathf.Pow(d, 2) / 2, d);
            rig.MovePosition(newPosition);
            yield return null;
            d += Time.deltaTime * spellSpeed;
        }

        // This final snap lands on the end of the curve the loop followed.
        rig.MovePosition(startPosition + new Vector2(Mathf.Pow(distance, 2) / 2, distance));
        EndMove();
    }

    private void EndMove()
    {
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
