/*
 * Exposes EnableStuff and DisableStuff, but both bodies are empty, so calling either changes
 * nothing.
 */
using UnityEngine;

public class UIAnim_enabler : MonoBehaviour {





    public void EnableStuff()
    {
    }



    public void DisableStuff()
    {
    }

}
