using UnityEngine;

public class MenuCanvasScript : MonoBehaviour
{
    public GameObject intro;
    public GameObject buttons;


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OnPlayButtonClick()
    {
        SceneManagerScript.Instance.LoadScene("MainScene");
    }

    /// <summary>
    /// Shows the intro and hides the main buttons; the scene only loads on Play.
    /// </summary>
    public void OnStartButtonClick()
    {
        intro.SetActive(true);
        buttons.SetActive(false);
    }

    public void OnPlayTutorialButtonClick()
    {
        SceneManagerScript.Instance.LoadScene("TutorialScene");
    }

    public void OnQuitButtonClick()
    {
        Application.Quit();
    }
}
