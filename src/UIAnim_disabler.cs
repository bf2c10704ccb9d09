/*
 * Exposes EnableStuff and DisableStuff, but both bodies are empty, so calls change nothing.
 */
using UnityEngine;

public class UIAnim_disabler : MonoBehaviour {




    public void EnableStuff()
    {
    }



    public void DisableStuff()
    {
    }

}
