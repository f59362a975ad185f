/*
 * Shows a timed dialog: the text gets a space after every tenth character, the menu shows, hides
 * after 5 seconds, and 1.5 seconds later it can show the InGameMenu.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class DialogMenu : AbstractMenu
{
    public Text LabelText;

	private bool _showInGameUIAfter;

    public void Show(string text, bool ShowInGameUIAfter = false)
    {
		string newText = string.Empty;
		for (int i = 0; i < text.Length; i++)
		{
			newText += text[i].ToString();
			// Example: 25 characters get a space after indices 9 and 19, giving three groups of
			// 10, 10 and 5.
			if( i%10 == 9 )
			{
				newText += " ";
			}
		}
		text = newText;

		_showInGameUIAfter = ShowInGameUIAfter;

        LabelText.text = text;
		Show();

        // A dialog shown again restarts the wait, so an earlier one can't hide it early.
        StopAllCoroutines();
        StartCoroutine(ShowRoutine());
    }

    private IEnumerator ShowRoutine()
    {
        yield return new WaitForSeconds(5);

        Hide();

        yield return new WaitForSeconds(1.5f);

		if (_showInGameUIAfter)
		{
			FindObjectOfType<InGameMenu>().Show();
		}
    }
}
