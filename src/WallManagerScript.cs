/*
 * Keeps wall health between zero and maxWallHealth, mirrors it on the canvas slider, and loads the
 * game over scene when it reaches zero.
 */
using UnityEngine;

public class WallManagerScript : MonoBehaviour
{
    public static WallManagerScript instance;
    public int maxWallHealth = 100;
    public int wallHealth;

    void Start()
    {
        instance = this;

        wallHealth = maxWallHealth;
        // Needs CanvasGameScript.instance to be set before this Start runs.
        CanvasGameScript.instance.wallSlider.maxValue = maxWallHealth;
        UpdateWallSlider();
    }

    void Update()
    {

    }

    private void UpdateWallSlider()
    {
        CanvasGameScript.instance.wallSlider.value = wallHealth;
    }

    public void BreakWall(int damage)
    {
        // Clamped at zero: a health of 5 and damage of 10 give 0, which ends the game.
        wallHealth = Mathf.Max(0, wallHealth - damage);
        UpdateWallSlider();
        if (wallHealth <= 0)
        {
            SceneManagerScript.Instance.LoadScene("GameOverScene");
        }
    }

    public void HealWall(int heal)
    {
        wallHealth = Mathf.Min(maxWallHealth, wallHealth + heal);
        UpdateWallSlider();
    }
}
