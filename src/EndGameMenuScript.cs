using UnityEngine;

public class EndGameMenuScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void BackToMenuButtonClick()
    {
        // Build index 0 is the scene that the Escape handler in SceneManagerScript also returns
        // to.
        SceneManagerScript.Instance.LoadScene(0);
    }

    public void ReplayButtonClick()
    {
        SceneManagerScript.Instance.LoadScene("MainScene");
    }

    public void QuitButtonClick()
    {
        Application.Quit();
    }
}
