/*
 * Walks the same straight line as the base enemy while its sprite's scale pulses each frame by
 * sizeUpdate. It grows until the accumulated change reaches maxSizePlus, then shrinks until it
 * reaches minus maxSizePlus, and repeats.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FireElementalScript : EnemyScript
{
    private bool sizeUp = true;
    public float maxSizePlus = 0.5f;
    public float sizeUpdate = 0.05f;
    private float sizeChange;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public override IEnumerator MoveCorountine()
    {
        float move = 0;
        while (move < distance)
        {
            // Steps are per frame, not per second, so the pulse rate depends on frame rate; with
            // 0.05 and 0.5 it grows for about 10 frames, then shrinks for about 20.
            if (sizeUp)
            {
                spriteRenderer.gameObject.transform.localScale += new Vector3(sizeUpdate, sizeUpdate, 0);
                sizeChange += sizeUpdate;
                if(sizeChange >= maxSizePlus)
                {
                    sizeUp = false;
                }
            }
            else
            {
                spriteRenderer.gameObject.transform.localScale -= new Vector3(sizeUpdate, sizeUpdate, 0);
                sizeChange -= sizeUpdate;
                if (sizeChange <= -maxSizePlus)
                {
                    sizeUp = true;
                }
            }

            Vector2 newPosition = startPosition - new Vector2(move, 0);
            rig.MovePosition(newPosition);

            

            yield return null;

            move = move + Time.deltaTime * speed;
        }

        rig.MovePosition(startPosition - new Vector2(distance, 0));
    }
}
