using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;


/// <summary>
/// Spawns enemies on a repeating coroutine and holds the prefab list that the bestiary also reads.
/// </summary>
public class EnemyHoleScript : MonoBehaviour
{
    public static EnemyHoleScript instance;
    public List<GameObject> enemyPrefabs = new List<GameObject>();
    public float timeToNextEnemy = 10;
    private List<EnemyTypes> lastEnemyTypes = new List<EnemyTypes>();
    public int maxDifferentEnemies = 3;
    private int sendedEnemies = 0;

    // Start is called before the first frame update
    void Start()
    {
        instance = this;
        StartCoroutine(SendEnemy());
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void CreateEnemy(EnemyTypes enemyType)
    {
        var enemyPrefab = enemyPrefabs.FirstOrDefault(p => p.GetComponent<EnemyScript>().type == enemyType);

        if (enemyPrefab != null)
        {
            // Spawns just beyond the right edge of the view: half-width times 1.1.
            Vector2 position = new Vector2(Camera.main.orthographicSize * Camera.main.aspect * 1.1f, GetRandomHeight());
            var enemy = Instantiate(enemyPrefab, position, transform.rotation, this.transform);
            var enemyScript = enemy.GetComponent<EnemyScript>();
            
            // Sets the rigidbody position directly so that Move reads the spawn point as
            // startPosition.
            enemyScript.rig.position = position;
            // Higher spawns move slower: at y = 0 the speed is unchanged, and at y = 0.6 of the
            // orthographic size it is 0.4 times as fast.
            enemyScript.speed = enemyScript.speed * (1 - position.y / Camera.main.orthographicSize);

            //use (0,0,0) how cneter of 3dimensional space
            Vector3 newSize = enemy.transform.localScale - new Vector3(position.y, position.y, 0) * GameManagerScript.instance.scaling;
            // Scale shrinks with height; a result of zero or less is skipped so the sprite never
            // flips or vanishes.
            if(newSize.x > 0 && newSize.y > 0)
            {
                enemy.transform.localScale = newSize;
            }
            enemyScript.Move();
        }
    }

    //create random distance from wall (y pos)
    //get max(near) distane from 2 spawns
    public float GetRandomHeight()
    {
        float pos1 = -Camera.main.orthographicSize * 0.6f;
        float pos2 = Camera.main.orthographicSize * 0.6f;

        List<float> positions = new List<float>();

        for(int i=0; i<2; i++)
        {
            positions.Add(UnityEngine.Random.Range(pos1, pos2));
        }



        return Mathf.Min(positions.ToArray());
    }

    //every time.seconds send random enemy to game
    //every 10 enemies the time between enemies shrinks to 2/3
    private IEnumerator SendEnemy()
    {
        if (timeToNextEnemy != 0)
        {
            //select enemy wich was nor sended for last few turns
            var availableEnemys = enemyPrefabs.Select(p => p.GetComponent<EnemyScript>().type).Where(t => !lastEnemyTypes.Contains(t)).ToList();
            int randomEnemyIndex = UnityEngine.Random.Range(0, availableEnemys.Count);
            EnemyTypes enemyToCreat = availableEnemys[randomEnemyIndex];
            // Keeps the recent-type window at maxDifferentEnemies as a FIFO queue.
            if (lastEnemyTypes.Count >= maxDifferentEnemies)
            {
                lastEnemyTypes.RemoveAt(0); //get fo list first
            }
            lastEnemyTypes.Add(enemyToCreat);
            CreateEnemy(enemyToCreat);
        }
        yield return new WaitForSeconds(timeToNextEnemy);

        //increment speed every 10 enemies
        if(timeToNextEnemy != 0)
        {
            sendedEnemies++;
            if (sendedEnemies % 10 == 0)
            {
                // Example: 10 s becomes 6.67 s after 10 enemies, then 4.44 s after 20.
                timeToNextEnemy = timeToNextEnemy * 2 / 3;
            }
        }
        
        

        StartCoroutine(SendEnemy());

    }

}
