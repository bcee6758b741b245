/*
 * Collects typed letters A to Z, up to 10, into a spell word shown in the HUD; Backspace clears
 * the whole word and Return tries to cast it. Casting matches the word against SpellDef names,
 * finds the prefab with that definition, spends its mana cost and spawns it after a short hand
 * animation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SpellManagerScript : MonoBehaviour
{
    public static SpellManagerScript instance;
    public List<GameObject> spellPrefabs = new List<GameObject>();
    public string spellStr;

    // Start is called before the first frame update
    void Start()
    {
        instance = this;

    }

    // Update is called once per frame
    void Update()
    {

        if (!GameManagerScript.instance.pause)
        {
            // Loops over the KeyCode values for A to Z; letters are added in upper case.
            for (int ascii = (int)KeyCode.A; ascii <= (int)KeyCode.Z; ascii++)
            {
                if (Input.GetKeyDown((KeyCode)ascii))
                {
                    AddLetterToSpell(char.ToUpper((char)ascii));
                }
            }

            if (Input.GetKeyDown(KeyCode.Backspace))
            {
                ClearSpell();
            }

            if (Input.GetKeyDown(KeyCode.Return))
            {
                if (CastSpell())
                {
                    SpellCasted();
                }
                // Cleared after every Return, whether or not the cast worked.
                ClearSpell();
            }
        }
  
    }

    public virtual void SpellCasted()
    {
    }

    private void ClearSpell()
    {
        spellStr = string.Empty;
        CanvasGameScript.instance.SetSpellText(spellStr);
    }

    private void AddLetterToSpell(char letter)
    {
        // Letters past the tenth are dropped.
        if (spellStr.Length < 10)
        {
            spellStr += letter.ToString();
            CanvasGameScript.instance.SetSpellText(spellStr);
        }
    }

    //returns true if spell was casted
    public bool CastSpell()
    {
        // Enum.TryParse is case-sensitive by default, so the upper-case word must match a SpellDef
        // name exactly; an empty word fails.
        if (Enum.TryParse(spellStr, out SpellDef spell))
        {
            var spellPrefab = spellPrefabs.FirstOrDefault(s=> s.GetComponent<SpellScript>().spellDefinition == spell);
           
            // Mana is spent only when a prefab has this definition, and UseMana subtracts it only
            // when enough is left.
            if (spellPrefab != null && PlayerControllerScript.instance.UseMana(spellPrefab.GetComponent<SpellScript>().manaCost))
            {
                StartCoroutine(CastSpellCorountine(spellPrefab));
                return true;
            }

            
        }

        return false;
    }

    private IEnumerator CastSpellCorountine(GameObject spellPrefab)
    {
        PlayerControllerScript.instance.MoveHand();

        // Waits 0.4 seconds after triggering the hand animation before the spell appears.
        yield return new WaitForSeconds(0.4f);

        var location = new Vector3(Camera.main.orthographicSize * 2 * Camera.main.aspect, 0, 0);
        var spell = Instantiate(spellPrefab, location, PlayerControllerScript.instance.transform.rotation, this.transform);
        var spellScript = spell.GetComponent<SpellScript>();
        // The spell takes on the player's x scale, so it shrinks with the player's height.
        spell.transform.localScale = PlayerControllerScript.instance.transform.localScale.x * spell.transform.localScale;
        
        
        spellScript.Cast();
        
    }

    
}
