/*
 * Holds the game HUD (spell text, wall and mana sliders, vials) behind a static instance set in
 * Start. It turns each enemy kill into vial progress and loads the win scene once every vial is
 * full.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class CanvasGameScript : MonoBehaviour
{
    public static CanvasGameScript instance;
    public List<VialScript> vials = new List<VialScript>();
    public TextMeshProUGUI spellText;
    public Slider wallSlider;
    public Slider manaSlider;
    public Image blinder;

    // Start is called before the first frame update
    void Start()
    {
        instance = this;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void SetSpellText(string spell)
    {
        spellText.text = spell;
    }

    public void FillVial(EnemyTypes type)
    {
        // The first vial listing this type is filled; a kill with no matching vial fills nothing
        // but still runs the win check.
        var vial = vials.FirstOrDefault(v => v.requiredTypes.Contains(type));

        if (vial != null)
        {
            vial.Fill();
        }

        if (CheckVials())
        {
            SceneManagerScript.Instance.LoadScene("WinScene");
        }
    }

    private bool CheckVials()
    {
        return vials.All(v => v.Full());        
    }
}
