/*
 * Shows the spellbook two spells per page from SpellManagerScript.instance.spellPrefabs, with
 * indexSpellbook holding the left entry and index + 1 the right entry, each with its SpellScript
 * text and SpriteRenderer sprite. Paging moves by two, hides the right image on a last page that
 * holds a single spell, and toggles the previous and next buttons at the ends of the list.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ChangePageSpellbook : MonoBehaviour

{
    public TMP_Text leftEntrySpellbook;

    public TMP_Text rightEntrySpellbook;

    public Image visualSpellbook;
    public Image visualSpellbook2;

    public Button btnNextSpellbook;
    public Button btnPreviousSpellbook;

    /// <summary>
    /// Always even (0, 2, 4 and so on), since paging changes it by two.
    /// </summary>
    public int indexSpellbook;


    // Update is called once per frame
    void Update()
    {
        
    }

    private void Awake()
    {
        indexSpellbook = 0;

        if (SpellManagerScript.instance.spellPrefabs.Count > indexSpellbook)
        {
            
            leftEntrySpellbook.text = SpellManagerScript.instance.spellPrefabs[indexSpellbook].GetComponent<SpellScript>().text;
            rightEntrySpellbook.text = SpellManagerScript.instance.spellPrefabs[indexSpellbook +1].GetComponent<SpellScript>().text;
            visualSpellbook.sprite = SpellManagerScript.instance.spellPrefabs[indexSpellbook].GetComponent<SpriteRenderer>().sprite;           
            visualSpellbook2.sprite = SpellManagerScript.instance.spellPrefabs[indexSpellbook +1].GetComponent<SpriteRenderer>().sprite;
            
        }

        btnPreviousSpellbook.interactable = false;
    }

    public void NextPage()
    {
        // Next always lands on a new page; the branches below decide whether that page has one
        // spell or two.
        indexSpellbook+=2;
        btnPreviousSpellbook.interactable = true;
       
        if (SpellManagerScript.instance.spellPrefabs.Count > indexSpellbook+1)
        {
            leftEntrySpellbook.text = SpellManagerScript.instance.spellPrefabs[indexSpellbook].GetComponent<SpellScript>().text;
            rightEntrySpellbook.text = SpellManagerScript.instance.spellPrefabs[indexSpellbook + 1].GetComponent<SpellScript>().text;
            visualSpellbook.sprite = SpellManagerScript.instance.spellPrefabs[indexSpellbook].GetComponent<SpriteRenderer>().sprite;
            visualSpellbook2.sprite = SpellManagerScript.instance.spellPrefabs[indexSpellbook+1].GetComponent<SpriteRenderer>().sprite;
        }else if (SpellManagerScript.instance.spellPrefabs.Count > indexSpellbook)
        {
            leftEntrySpellbook.text = SpellManagerScript.instance.spellPrefabs[indexSpellbook].GetComponent<SpellScript>().text;
            rightEntrySpellbook.text = "";
            visualSpellbook.sprite = SpellManagerScript.instance.spellPrefabs[indexSpellbook].GetComponent<SpriteRenderer>().sprite;
            visualSpellbook2.gameObject.SetActive(false);
        }

        // Disables Next once no later page exists; with 5 spells the pages start at 0, 2 and 4,
        // and at 4 the test 6 >= 5 holds.
        if (indexSpellbook+2 >= SpellManagerScript.instance.spellPrefabs.Count)
        {
            btnNextSpellbook.interactable = false;
        }

        

    }
    public void PreviousPage()
    {
        indexSpellbook-=2;
        btnNextSpellbook.interactable = true;
        // Every earlier page holds two spells, so the right image hidden on an odd last page is
        // shown again.
        visualSpellbook2.gameObject.SetActive(true);

        if (SpellManagerScript.instance.spellPrefabs.Count > indexSpellbook)
        {
            leftEntrySpellbook.text = SpellManagerScript.instance.spellPrefabs[indexSpellbook].GetComponent<SpellScript>().text;
            rightEntrySpellbook.text = SpellManagerScript.instance.spellPrefabs[indexSpellbook + 1].GetComponent<SpellScript>().text;
            visualSpellbook.sprite = SpellManagerScript.instance.spellPrefabs[indexSpellbook].GetComponent<SpriteRenderer>().sprite;
            visualSpellbook2.sprite = SpellManagerScript.instance.spellPrefabs[indexSpellbook + 1].GetComponent<SpriteRenderer>().sprite ;

           

        }

        if (indexSpellbook == 0)
        {
            btnPreviousSpellbook.interactable = false;
            
        }
    }
    /// <summary>
    /// Swaps the visible canvas to the bestiary through GameManagerScript, the reverse of
    /// ChangePage's button.
    /// </summary>
    public void ChangeToSpellBookButtonClick()
    {
        GameManagerScript.instance.OpenBestiary();
    }
}
