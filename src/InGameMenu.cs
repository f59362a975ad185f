/*
 * Adds no behavior to AbstractMenu; DialogMenu can show it after a dialog.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class InGameMenu : AbstractMenu
{

    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
