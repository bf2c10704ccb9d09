/*
 * Builds a per-frame mask for its camera. Before culling, a hidden, disabled helper camera copies
 * the main camera, clears to opaque black and redraws the scene with a replacement shader into a
 * temporary screen-sized texture. The texture and its size are published as global shader
 * properties and released after the main camera renders.
 */
using UnityEngine;

namespace JALVOTOR.Buffers
{
    [RequireComponent(typeof(Camera))]
    [ExecuteInEditMode]
    public class Render_Mask : MonoBehaviour
    {

        private Shader shader;
        private GameObject maskCameraObj;
        private Camera shaderCamera;
        private RenderTexture maskTexture;
        private Camera mainCamera;

        void Awake()
        {

            shader = Shader.Find("JALVOTOR/Dev/Buffers/Render_Mask");
        }

        void OnEnable()
        {
            // Without a usable shader the component turns itself off, so the per-frame callbacks
            // never run.
            if (!shader || !shader.isSupported)
            {
                enabled = false;
                return;
            }
            mainCamera = GetComponent<Camera>();

            if (!maskCameraObj)
            {
                maskCameraObj =
                    new GameObject("Mask-Camera", typeof(Camera));
                maskCameraObj.hideFlags = HideFlags.HideAndDontSave;
                shaderCamera = maskCameraObj.GetComponent<Camera>();
                // Kept disabled so it draws only through the explicit RenderWithShader call below.
                shaderCamera.enabled = false;
            }

        }

        private void OnDisable()
        {
            DestroyImmediate(maskCameraObj);
        }

        void OnPreCull()
        {
            if (!enabled || !gameObject.activeSelf) return;

            maskTexture = RenderTexture.GetTemporary(mainCamera.pixelWidth, mainCamera.pixelHeight, 24, RenderTextureFormat.ARGB32);

            shaderCamera.CopyFrom(mainCamera);
            shaderCamera.clearFlags = CameraClearFlags.SolidColor;
            shaderCamera.backgroundColor = new Color(0, 0, 0, 1);
            shaderCamera.targetTexture = maskTexture;
            // Objects whose RenderType tag matches no subshader of the mask shader are skipped,
            // staying black.
            shaderCamera.RenderWithShader(shader, "RenderType");

            Shader.SetGlobalTexture("_GlobalMaskTexture", maskTexture);
            Shader.SetGlobalVector("_GlobalMaskTextureSize", new Vector4(maskTexture.width, maskTexture.height, 0, 0));
        }

        private void OnPostRender()
        {
            if (!enabled || !gameObject.activeSelf) return;

            RenderTexture.ReleaseTemporary(maskTexture);
        }
    }
}
