/*
 * Moves with the Horizontal and Vertical axes unless paused, shrinking and slowing as it moves up,
 * and holds the mana pool that SpellManagerScript spends through UseMana. Mana refills on a timer,
 * faster while inside a trigger tagged ManaWell, and every change updates the HUD mana slider.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerControllerScript : MonoBehaviour
{
    public static PlayerControllerScript instance;

    public int maxMana = 100;
    public float manaUpdateTime = 2;
    public int manaUpdateAmount = 1;

    public float speed = 0.1f;
    private Rigidbody2D rig;
    private int mana;
    private bool inManaWell = false;
    private float horizontal;
    private float vertical;
    private Vector3 startScale;
    public Animator bodyAnimator;
    public Animator handAnimator;
    public Transform wandPosition;


    // Start is called before the first frame update
    void Start()
    {
        instance = this;

        rig = GetComponent<Rigidbody2D>();

        startScale = transform.localScale;
        mana = maxMana;
        CanvasGameScript.instance.manaSlider.maxValue = maxMana;
        UpdateManaSlider();

        StartCoroutine(ManaUpdateCorountine());
    }

    private void UpdateManaSlider()
    {
        CanvasGameScript.instance.manaSlider.value = mana;
    }

    private IEnumerator ManaUpdateCorountine()
    {
        yield return new WaitForSeconds(manaUpdateTime);

        // Every manaUpdateTime seconds (2 by default) mana rises by manaUpdateAmount, or five
        // times that inside a well, never past maxMana.
        int manaToAdd = inManaWell ? 5 * manaUpdateAmount : manaUpdateAmount;
        mana = Mathf.Min(maxMana, mana + manaToAdd);
        UpdateManaSlider();

        // Each tick starts the next one, so the refill repeats for the object's lifetime;
        // WaitForSeconds uses scaled time, so it halts while timeScale is 0.
        StartCoroutine(ManaUpdateCorountine());
    }

    /// <summary>
    /// Needs at least as much mana as the cost, so at exactly 100 a 100-cost spell succeeds.
    /// </summary>
    public bool UseMana(int amount)
    {
    
        if (mana >= amount)
        {
            mana -= amount;
            UpdateManaSlider();
            return true;
        }

        return false;
    }


    // Update is called once per frame
    void Update()
    {
        if (!GameManagerScript.instance.pause)
        {
            horizontal = Input.GetAxis("Horizontal");
            vertical = Input.GetAxis("Vertical");

            // Vertical input slows with height: with orthographicSize 5, at y = 2.5 it is halved.
            vertical = vertical * (1 - rig.position.y / Camera.main.orthographicSize);

            if (horizontal != 0 || vertical != 0)
            {
                bodyAnimator.SetBool("Move", true);
                MoveStarted();
                // Vertical motion also adds a quarter of itself sideways, so moving up drifts
                // right.
                Vector2 newPosition = rig.position + new Vector2(horizontal + vertical / 4, vertical) * speed * Time.deltaTime;
                
                // Shrinks with height from the scale the player had at Start; with scaling 0.3 at
                // y = 2, 0.6 is taken from each axis, and a result that would not be positive is
                // skipped.
                Vector3 newScale = startScale - new Vector3(rig.position.y, rig.position.y, 0) * GameManagerScript.instance.scaling;
                if (newScale.x > 0 && newScale.y > 0)
                {
                    transform.localScale = newScale;
                }

               
                rig.MovePosition(newPosition);
            }
            else
            {
                
                
                bodyAnimator.SetBool("Move", false);
            }
        }
    }

    /// <summary>
    /// Empty hook called on every frame with movement input.
    /// </summary>
    public virtual void MoveStarted()
    {
        
    }

    public void MoveHand()
    {
        handAnimator.SetTrigger("Spell");
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "ManaWell")
        {
            inManaWell = true;
            WellActivated();
        }
    }

    public virtual void WellActivated()
    {

    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "ManaWell")
        {
            inManaWell = false;
        }
    }
}
