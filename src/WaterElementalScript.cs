/*
 * Along with the base straight walk, it spawns a second part that moves left in bursts at
 * secondSpeed times its own speed, and destroys that part when it dies.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WaterElementalScript : EnemyScript
{
    public float jumps = 1;
    public float secondSpeed = 3;
    private float createSecond;
    public GameObject secondPartPrefab;
    private GameObject secondPart;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public override void Move()
    {
        base.Move();
        secondPart = Instantiate(secondPartPrefab, transform.position, transform.rotation, EnemyHoleScript.instance.transform);
        secondPart.transform.localScale =  transform.localScale;
    }

    public override IEnumerator MoveCorountine()
    {
        float move = 0;
        while (move < distance)
        {
          
            createSecond -= Time.deltaTime * speed;

            Vector2 newPosition = startPosition - new Vector2(move, 0); 
            rig.MovePosition(newPosition);


            // createSecond counts down in the same units as move and resets to distance / jumps;
            // the part moves once it falls to distance / (jumps * secondSpeed). With distance 10,
            // jumps 1 and secondSpeed 3, it waits until about 6.7 units in, then covers about 10
            // units at triple speed.
            if(createSecond <= distance / (jumps * secondSpeed) && secondPart != null)
            {
                secondPart.transform.position -= new Vector3(Time.deltaTime * speed * secondSpeed, 0, 0);
            }

            if (createSecond <= 0)
            {

                createSecond = distance / jumps;
            }

            yield return null;

            move = move + Time.deltaTime*speed;
        }

        rig.MovePosition(startPosition - new Vector2(distance,0));
    }

    public override void Death()
    {
        if(secondPart != null)
        {
            Destroy(secondPart);
        }
        base.Death();
    }
}
