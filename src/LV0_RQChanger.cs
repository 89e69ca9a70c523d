/*
 * Applies a fixed render queue to a material taken from the mesh renderer or the canvas renderer,
 * the canvas one winning when both are set.
 */
using UnityEngine;

[ExecuteInEditMode]
public class LV0_RQChanger : MonoBehaviour {
    public Material _mat;
    public int _renderQueue;
    public MeshRenderer _meshRender;
    public CanvasRenderer canvasRender;

    private void Update()
    {

        if (_meshRender != null)
        {
            _mat = _meshRender.materials[0];
        }

        if (canvasRender != null)
        {
            _mat = canvasRender.GetMaterial();
        }

      
        if (_mat != null)
        {
            // Once time has passed since the level loaded, the component removes itself instead of
            // setting the queue.
            if (Time.timeSinceLevelLoad > 0)
            {
                Destroy(this);
            }
            else
            {
                _mat.renderQueue = _renderQueue;
            }
        }
    }
}
