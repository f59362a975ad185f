/*
 * Animates a two-leaf door each frame: the lights fade toward full or zero alpha depending on
 * IsOn, and the leaves slide out to x 1.8 only once the lights pass 0.99 alpha, otherwise back to
 * 1.
 */
using UnityEngine;

public class Door : TogglableObject
{
    public Transform LeftDoor;

    public Transform RightDoor;

    public SpriteRenderer[] Lights;
    
    void Update ()
    {
        // Only the first light's alpha drives the fade, so Lights needs at least one renderer.
        float currentA = Lights[0].color.a;
        float goalA = IsOn ? 1 : 0;
        float a = Mathf.Lerp(currentA, goalA, Time.deltaTime * 10);

        foreach(SpriteRenderer sr in Lights)
        {
            sr.color = new Color(1, 1, 1, a);
        }

        float endX = IsOn && a > 0.99f ? 1.8f : 1f;




        float x = Mathf.Lerp(RightDoor.transform.localPosition.x, endX, Time.deltaTime * 5);

        LeftDoor.transform.localPosition = new Vector3(-x, 0, 0);
        RightDoor.transform.localPosition = new Vector3(x, 0, 0);
    }
}
