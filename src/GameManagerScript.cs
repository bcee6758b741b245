/*
 * Tab toggles a pause by setting Time.timeScale to 0 or 1 and opening or closing the bestiary; the
 * pause flag is read by player and spell input to ignore keys. The scaling factor sets how much
 * the player and spawned enemies shrink as their y position rises.
 */
using UnityEngine;

public class GameManagerScript : MonoBehaviour
{
    public static GameManagerScript instance;
    public bool pause = false;
    public Canvas bestiaryCanvas;
    public Canvas spellCanvas;
    public float scaling = 0.3f;


    // Start is called before the first frame update
    void Start()
    {
        instance = this;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Tab))
        {
            if (Time.timeScale == 0)
            {
                Time.timeScale = 1;
                pause = false;
                CloseLibrary();
            }
            else
            {
                Time.timeScale = 0;
                pause = true;
                OpenBestiary();

            }
            
        }
    }

    /// <summary>
    /// The bestiary and spellbook canvases are shown one at a time; CloseLibrary hides both.
    /// </summary>
    public void OpenBestiary()
    {
        spellCanvas.gameObject.SetActive(false);
        bestiaryCanvas.gameObject.SetActive(true);
    }

    public void OpenSpellbook()
    {
        spellCanvas.gameObject.SetActive(true);
        bestiaryCanvas.gameObject.SetActive(false);
    }

    public void CloseLibrary()
    {
        spellCanvas.gameObject.SetActive(false);
        bestiaryCanvas.gameObject.SetActive(false);
    }
}
