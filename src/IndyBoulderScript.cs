using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class IndyBoulderScript : SpellScript
{
    public float spellSpeed = 0.1f; //szybkość ruchu czaru
    private Vector2 startPosition; //pierwotna pozycja czaru
    private float distance;
    private IEnumerator moveCorountine; //the running move, so that EndMove stops it

    public override void Cast()
    {
        // Starts a tenth past the right screen edge, measured from world x = 0, at the player's
        // height, and then rolls left.
        rig.position = new Vector2(Camera.main.orthographicSize * Camera.main.aspect * 1.1f, PlayerControllerScript.instance.transform.position.y);
        Move();
    }

    //rozpoczyna ruch czaru
    public void Move()
    {
        startPosition = rig.position;
        // Travel distance is up to the player's x, so if the player stands to the right of the
        // start the distance is zero or negative and the loop does not run.
        distance = rig.position.x - PlayerControllerScript.instance.transform.position.x;
        StartCoroutine(moveCorountine = MoveCorountine());
    }

    //porusza czar o wartość 
    private IEnumerator MoveCorountine()
    {
        float d = 0;
        while (d < distance)
        {
            // Subtracting d moves the boulder left, towards the player.
            Vector2 newPosition = startPosition - new Vector2(d, 0);
            rig.MovePosition(newPosition);
            yield return null;
            d += Time.deltaTime * spellSpeed;
        }

        // Ends at the player, at the end of the loop's path.
        rig.MovePosition(startPosition - new Vector2(distance, 0));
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
        // The boulder also breaks the wall by its own damage value and stops on contact.
        if (collision.gameObject.tag == "Wall")
        {
            WallManagerScript.instance.BreakWall(damage);
            EndMove();
        }
    }
}
