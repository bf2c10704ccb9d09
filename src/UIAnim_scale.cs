/*
 * Exposes ScaleIn and ScaleOut, but both bodies are empty, so calling either changes nothing.
 */
using UnityEngine;

public class UIAnim_scale : MonoBehaviour {






    public void ScaleIn()
    {
        
    }



    public void ScaleOut()
    {
        


    }






}
