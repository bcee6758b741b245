using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RocketScript : SpellScript
{
    public float spellSpeed = 0.1f; //szybkość ruchu czaru
    public float distancePercent = 10; //odległość ruchu czaru w procentach ekranu
    private Vector2 startPosition; //pierwotna pozycja czaru
    private float distance;
    private IEnumerator moveCorountine; //the running move, so that EndMove stops it

    public override void Cast()
    {
        // Starts above the wand by twice the rocket's own height so it clears the player.
        rig.position = PlayerControllerScript.instance.wandPosition.position + new Vector3(0, transform.localScale.y * 2, 0);
        Move();
    }

    public void Move()
    {
        startPosition = rig.position;
        // Unlike the sideways spells, distance is a share of the half screen height, e.g. size 5
        // at 10 percent gives 0.5 units.
        distance = Camera.main.orthographicSize * distancePercent / 100;
        StartCoroutine(moveCorountine = MoveCorountine());
    }

    //porusza czar o wartość 
    private IEnumerator MoveCorountine()
    {
        float d = 0;
        while (d < distance)
        {
            Vector2 newPosition = startPosition + new Vector2(0, d);
            rig.MovePosition(newPosition);
            yield return null;
            d += Time.deltaTime * spellSpeed;
        }

        // Snaps to the exact top point, since d can overshoot distance on the final frame.
        rig.MovePosition(startPosition + new Vector2(0, distance));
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
