/*
 * Each Escape press toggles the menu. The UI buttons can load scene index 0 or quit the
 * application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseMenu : AbstractMenu
{
    void Update()
    {
        if( Input.GetKeyDown(KeyCode.Escape) )
        {
            IsVisible = !IsVisible;
        }
    }

    #region UI Events
    public void QuitToMenu()
    {
        SceneManager.LoadScene(0);
    }

    public void QuitToDestkop()
    {
        Application.Quit();
    }

    #endregion
}
