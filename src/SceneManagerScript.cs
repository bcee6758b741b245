using UnityEngine;
using UnityEngine.SceneManagement;


//class to manage scenes

public class SceneManagerScript : MonoBehaviour
{
    private static SceneManagerScript instance;

    public static SceneManagerScript Instance
    {
        get { return instance; }
    }


    /// <summary>
    /// Keeps a single instance across scene loads; later copies destroy themselves.
    /// </summary>
    void Awake()
    {
        // kontrola, zda je instance již přiřazena
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
            return;
        }

        instance = this;
        DontDestroyOnLoad(this.gameObject);
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape returns to build index 0 from any other scene.
            if(SceneManager.GetActiveScene().buildIndex != 0)
            {
                LoadScene(0);
            }
            
        }
    }

    //load scene by string name
    public void LoadScene(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
    }
    //load scene by build index
    public void LoadScene(int sceneNumber)
    {
        SceneManager.LoadScene(sceneNumber);
    }
}
