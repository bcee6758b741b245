using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AirElementalScript : EnemyScript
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
    /// Moves left while swaying on a sine wave; the sway amplitude is a twentieth of the camera's
    /// orthographic size.
    /// </summary>
    public override IEnumerator MoveCorountine()
    {
        float move = 0;
        while (move < distance)
        {
            Vector2 newPosition = startPosition - new Vector2(move, Camera.main.orthographicSize/20 * Mathf.Sin(move));
            rig.MovePosition(newPosition);

            yield return null;

            move+= Time.deltaTime*speed;
        }

        // The last position keeps the loop's sway at distance.
        rig.MovePosition(startPosition - new Vector2(distance, Camera.main.orthographicSize/20 * Mathf.Sin(distance)));
    }
}
