/*
 * Holds an on/off flag that other components set; IsOn also reads true while both V and B are
 * held.
 */
using UnityEngine;

public class TogglableObject : MonoBehaviour
{
    private bool _isOn;
    public bool IsOn
    {
        get { return _isOn || (Input.GetKey(KeyCode.V) && Input.GetKey(KeyCode.B)); }
        set { _isOn = value; }
    }
}
