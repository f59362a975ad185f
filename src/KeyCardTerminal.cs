/*
 * Activate switches the linked TogglableObject on and fades the terminal sprite in over several
 * frames; nothing here switches it back off.
 */
using UnityEngine;

public class KeyCardTerminal : MonoBehaviour
{
	public TogglableObject TogglableObject;

	public SpriteRenderer SpriteTerminalOn;

	private bool _isOn = false;
	
	void Update()
	{
		float targetAlpha = _isOn ? 1 : 0;
		float alpha = Mathf.Lerp(SpriteTerminalOn.color.a, targetAlpha, Time.deltaTime*15);

		SpriteTerminalOn.color = new Color(1,1,1,alpha);
	}

	public void Activate()
	{
		TogglableObject.IsOn = true;
		_isOn = true;
	}
}
