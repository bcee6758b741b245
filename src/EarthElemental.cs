using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EarthElemental : EnemyScript
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Horizontal offset grows as move squared, so the enemy speeds up as it goes; the sprite spins
    /// by that same value in radians.
    /// </summary>
    public override IEnumerator MoveCorountine()
    {
        float move = 0;
        while (move < distance)
        {
            
            // Example: at move 2 the offset is 4 units, though the loop still stops when move
            // reaches distance.
            Vector2 newPosition = startPosition - new Vector2(Mathf.Pow(move, 2), 0);
            rig.MovePosition(newPosition);
            spriteRenderer.gameObject.transform.rotation = Quaternion.Euler(0, 0, Mathf.Pow(move, 2) * Mathf.Rad2Deg);


            yield return null;

            move += Time.deltaTime * speed;
        }

        // Ends at distance squared, on the loop's path.
        rig.MovePosition(startPosition - new Vector2(Mathf.Pow(distance, 2), 0));
    }
}
