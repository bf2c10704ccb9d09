/*
 * Draws three debug lines on screen in every GUI pass. The first and last are static strings that
 * any code can set, and the middle line shows the UI camera's native 2D resolution.
 */
using UnityEngine;
using Random = UnityEngine.Random;
using JALVOTOR.ImageEffects;
using JALVOTOR.Buffers;

public class htcdebugcode : MonoBehaviour
{
    public static string DebugLine;
    public static string DebugLineGalratra;
    public PostProcessBase ElementToEnable;
    public Render_Mask ElementToAlsoEnable;

    public tk2dCamera UICam;
    void OnGUI()
    {
        GUI.Label(new Rect(10, 10, 450, 25), DebugLine);
        GUI.Label(new Rect(10, 35, 450, 25), "2D resolution is "+UICam.nativeResolutionWidth+ "x"+ UICam.nativeResolutionHeight);
        GUI.Label(new Rect(10, 60, 450, 25), DebugLineGalratra);
    }
}
