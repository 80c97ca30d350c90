/*
 * Resizes an orthographic camera so its visible width, or its height when _useWidth is off,
 * matches a target size in world units. Update runs CalSizeCamera once whenever _isUpdate is set,
 * which happens at start and after each SetSize. In play mode the change is tweened over half a
 * second; in the editor it is applied at once, and ExecuteInEditMode lets it run there too.
 */
using UnityEngine;
using DG.Tweening;

[ExecuteInEditMode]
public class CameraScaler : MonoBehaviour
{
    [SerializeField]
    private Camera _mainCamera;
    [SerializeField]
    private bool _useWidth = true;
    [SerializeField]
    private float _widthCamera = 6;
    [SerializeField]
    private float _heightCamera = 6;

    /// <summary>
    /// Starts true so the first Update sizes the camera.
    /// </summary>
    private bool _isUpdate = true;

    public float SizeCamera
    {
        get
        {
            return _useWidth ? _widthCamera : _heightCamera;
        }
    }

    public void SetSize(float size)
    {
        if (_useWidth)
        {
            _widthCamera = size;
        }
        else
        {
            _heightCamera = size;
        }
        _isUpdate = true;
    }

    public void CalSizeCamera()
    {
        if (_mainCamera != null && _mainCamera.orthographic)
        {
            Bounds bounds = OrthographicBounds(_mainCamera);
            if (_useWidth)
            {
                // Ratio of wanted to current visible width. Visible width grows in step with
                // orthographicSize, so e.g. a target of 6 with 4 now visible gives s = 1.5, and
                // size 5 becomes 7.5.
                float s = _widthCamera / bounds.size.x;
                if (Application.isPlaying)
                {
                    // Stops a running size tween so two do not fight over orthographicSize.
                    _mainCamera.DOKill();
                    _mainCamera.DOOrthoSize(_mainCamera.orthographicSize * s, 0.5f);
                }
                else
                {
                    _mainCamera.orthographicSize = _mainCamera.orthographicSize * s;
                }
            }
            else
            {
                float s = _heightCamera / bounds.size.y;
                if (Application.isPlaying)
                {
                    _mainCamera.DOKill();
                    _mainCamera.DOOrthoSize(_mainCamera.orthographicSize * s, 0.5f);
                }
                else
                {
                    _mainCamera.orthographicSize = _mainCamera.orthographicSize * s;
                }
            }
        }
    }

    Bounds OrthographicBounds(Camera camera)
    {
        // Height is twice orthographicSize and width is height times aspect; e.g. size 5 on a
        // 1080x1920 screen gives 10 high by 5.625 wide.
        float screenAspect = (float)Screen.width / Screen.height;
        float cameraHeight = camera.orthographicSize * 2;
        Vector3 c = camera.transform.position;
        c.z = 0;
        Bounds bounds = new Bounds(c, new Vector3(cameraHeight * screenAspect, cameraHeight, 0));
        return bounds;
    }

    public void Update()
    {
        if (_isUpdate)
        {
            _isUpdate = false;
            CalSizeCamera();
        }
    }
}
