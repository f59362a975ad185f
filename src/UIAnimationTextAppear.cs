/*
 * A plain class, not a MonoBehaviour, with no members or behavior.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIAnimationTextAppear
{
    
}
