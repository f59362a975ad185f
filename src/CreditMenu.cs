/*
 * While the menu is visible, it counts seconds shown; after more than 3 seconds, any key press
 * loads scene index 0. Hiding resets the count.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CreditMenu : AbstractMenu
{
    private float _timeVisible = 0;

    void Update()
    {
        if (IsVisible)
        {
            _timeVisible += Time.deltaTime;
        }
        else
        {
            _timeVisible = 0;
            return;
        }

        if (_timeVisible > 3 && Input.anyKeyDown)
        {
            QuitToMenu();
        }
    }

    public void QuitToMenu()
    {
        SceneManager.LoadScene(0);
    }
}
