/*
 * Walks left from its spawn point to the player's x position, takes spell damage adjusted by its
 * absorb, resistance and weakness lists, and damages the wall when it enters a collider tagged
 * Wall. Subclasses override MoveCorountine, Move, Death or TouchWall to change the path or the
 * wall effect, and a kill fills the matching vial through CanvasGameScript.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;


public class EnemyScript : MonoBehaviour
{
    public EnemyTypes type;
    public Rigidbody2D rig;
    public Vector2 startPosition;

    public float speed = 0.1f;
    public float distance = 10;

    public int health;
    public int maxHealt = 100;
    Slider healthSlider;
    public SpriteRenderer spriteRenderer;

    public int damage = 10;

    public string text;
    public string text2;

    public Color vialColor;

    public List<SpellType> absorb = new List<SpellType>();
    public List<SpellType> resistence = new List<SpellType>();
    public List<SpellType> weak = new List<SpellType>();

   
    private void Awake()
    {
        rig = GetComponent<Rigidbody2D>();
        health = maxHealt;
        healthSlider = GetComponentInChildren<Slider>();
        healthSlider.maxValue = maxHealt;
        UpdateHealthSlider();
        if(spriteRenderer == null)
        {
            spriteRenderer = GetComponentInChildren<SpriteRenderer>();
        }
        // Set once from the y at Awake; lower enemies draw in front: at y = 1.2 CeilToInt gives 2,
        // so the order is -2, while at y = -1.2 it is 1.
        spriteRenderer.sortingOrder = -Mathf.CeilToInt(transform.position.y);

        var vial = CanvasGameScript.instance.vials.FirstOrDefault(v => v.requiredTypes.Contains(type));
        // Takes the colour of the first vial that lists this type, or white if none does.
        vialColor = vial != null ? vial.imageFill.color : Color.white;

    }

    // Update is called once per frame
    void Update()
    {

    }

   



    private void UpdateHealthSlider()
    {
        healthSlider.value = health;

    }

    public virtual void Move()
    {
        startPosition = rig.position;
        // The path length is the horizontal gap to the player at the moment Move is called.
        distance = Mathf.Abs(startPosition.x - PlayerControllerScript.instance.transform.position.x);
        StartCoroutine(MoveCorountine());


    }

    public virtual IEnumerator MoveCorountine()
    {
        float move = 0;
        while (move < distance)
        {
            Vector2 newPosition = startPosition - new Vector2(move, 0);
            rig.MovePosition(newPosition);

            yield return null;

            // Progress grows by speed per second, so with speed 0.1 and distance 10 the walk takes
            // about 100 seconds.
            move = move + Time.deltaTime * speed;
        }

        // Snaps to the exact end point, since the last position set inside the loop is still short
        // of distance.
        rig.MovePosition(startPosition - new Vector2(distance, 0));

    }

    /// <summary>
    /// if the spell type is absorbed the enemy is healed by half and gets stronger, if resisted it takes half damage, if weak it takes double damage
    /// </summary>
    public void GetDamage(int spellDamage, SpellType spellType)
    {
        // A dead enemy only waits for its deferred Destroy, so a second hit in that frame is
        // ignored.
        if (health <= 0)
        {
            return;
        }

        if (absorb.Contains(spellType))
        {
            // Integer halves: an absorbed 15-damage spell heals 7, and wall damage grows by a
            // tenth, at least 1, so 10 becomes 11 and 5 becomes 6.
            health = Mathf.Min(maxHealt, health + spellDamage / 2);
            damage+= Mathf.Max(1, damage / 10);
        }
        else if (resistence.Contains(spellType))
        {
            health = Mathf.Max(0, health - spellDamage / 2);
        }
        else if (weak.Contains(spellType))
        {
            health = Mathf.Max(0, health - spellDamage * 2);
        }
        else
        {
            health = Mathf.Max(0, health - spellDamage);
        }


        StartCoroutine(ChangeColor());
        UpdateHealthSlider();

        if(health <= 0)
        {
            Death();
            CanvasGameScript.instance.FillVial(type);
        }

    }
    public virtual void Death()
    {
        Destroy(gameObject);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.tag == "Wall")
        {
            TouchWall();
        }
    }

    public virtual void TouchWall()
    {
        WallManagerScript.instance.BreakWall(damage);
        Death();
    }

    private IEnumerator ChangeColor()
    {
        spriteRenderer.color = Color.red;
        yield return new WaitForSeconds(0.2f);
        spriteRenderer.color = Color.white;
    }

    
}
