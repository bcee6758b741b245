using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FireLetterScript : SpellScript
{
    public float spellSpeed = 0.1f; //szybkość ruchu czaru
    public float distancePercent = 10; //odległość ruchu czaru w procentach ekranu
    private Vector2 startPosition; //pierwotna pozycja czaru
    private float distance;
    private IEnumerator moveCorountine; //the running move, so that EndMove stops it
    public float hight; //wysokość jaką zajmuje czar

    public override void Cast()
    {
        Move();
    }

    //rozpoczyna ruch czaru
    public void Move()
    {
        startPosition = rig.position;
        // Distance is a share of the full screen width, e.g. orthographicSize 5, aspect 16/9 and
        // 10 percent gives about 1.78 units.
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
            // d grows by spellSpeed units per second, so the move lasts about distance /
            // spellSpeed seconds.
            d += Time.deltaTime * spellSpeed;
        }

        // The last step lands exactly at the end point, because d can overshoot distance on the
        // final frame.
        rig.MovePosition(startPosition + new Vector2(distance, 0));
        EndMove();
    }

    //kończy poruszanie czaru i niszczy go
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
