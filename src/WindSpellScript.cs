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

    public override void Cast()
    {
        Move();
    }

    //rozpoczyna ruch czaru
    public void Move()
    {
        startPosition = rig.position;
        distance = Camera.main.orthographicSize * 2 * Camera.main.aspect * distancePercent / 100;
        StartCoroutine(MoveCorountine());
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

        // The final snap drops the vertical part and lands at the flat end point.
        rig.MovePosition(startPosition + new Vector2(distance, 0));
        EndMove();
    }

    //kończy poruszanie czaru i niszczy go
    private void EndMove()
    {
        StopCoroutine(MoveCorountine());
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
