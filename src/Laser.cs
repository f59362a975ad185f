/*
 * Shows the laser sprite only while IsOn is false, and sets its alpha to a random value between
 * 0.6 and 1 each frame.
 */
using UnityEngine;

public class Laser : TogglableObject
{
	public SpriteRenderer SpriteLaser;

	void Update()
	{
		SpriteLaser.gameObject.SetActive(!IsOn);
		if (SpriteLaser.gameObject.activeInHierarchy)
		{
			SpriteLaser.color = new Color(
				SpriteLaser.color.r,
				SpriteLaser.color.g,
				SpriteLaser.color.b,
				Random.Range(0.6f, 1.0f));
		}
	}
}
