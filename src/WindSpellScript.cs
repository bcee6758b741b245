using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WindSpellScript : SpellScript //fala wiatru
{
    public float spellSpeed = 0.1f; //szybkość ruchu czaru
    public float distancePercent = 10; //odległość ruchu czaru w procentach ekranu
    public float direction; //kierunek fali
    private Vector2 startPosition; //pierwotna pozycja czaru
    private float distance;
    private IEnumerator moveCorountine; //the running move, so that EndMove stops it

    public override void Cast()
    {
        Move();
    }

    //rozpoczyna ruch czaru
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
            // The wave rises direction units for each unit forward; 0 keeps it flat and negative
            // values send it down.
            Vector2 newPosition = startPosition + new Vector2(d, direction * d);
            rig.MovePosition(newPosition);
            yield return null;
            d += Time.deltaTime * spellSpeed;
        }

        // The final snap keeps the slope and lands at the end of the wave's path.
        rig.MovePosition(startPosition + new Vector2(distance, direction * distance));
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
