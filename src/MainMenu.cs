/*
 * While the menu is visible, Escape quits the application and any other key hides the menu. Hiding
 * opens the DialogMenu with a fixed message and asks it to show the InGameMenu afterwards.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : AbstractMenu
{
    void Update()
    {
        if (!IsVisible)
        {
            return;
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
            // An Escape press also counts as anyKeyDown, so returning here keeps it from hiding
            // the menu as well.
            return;
        }

        if (Input.anyKeyDown)
        {
            Hide();
        }
    }

    protected override void OnHide()
    {
        FindObjectOfType<DialogMenu>().Show("0101011101100101011011000110001101101111011011010110010100100000011101000110111100100000010010110110100101101100011011000010000001000001011011000110110000100000010010000111010101101101011000010110111001110011001011000010000001010011011001010110000101110011011011110110111000100000001110010011100000101100001000000100010101110000011010010111001101101111011001000110010100100000001100110011011100100001", true);
    }
}
