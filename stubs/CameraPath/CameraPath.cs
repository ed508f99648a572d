// Stand-in for the Camera Path Animator plug-in (CameraPath, CameraPathAnimator): a point path and a timed animation along it.
using UnityEngine;

public class CameraPath : MonoBehaviour
{
    // Path points in this object's local space
    public Vector3[] points = new Vector3[0];

    // World position at percentage 0..1, linear between points
    public Vector3 GetPathPosition(float percentage)
    {
        if (points.Length == 0) return transform.position;
        float f = Mathf.Clamp01(percentage) * (points.Length - 1);
        int i = Mathf.Min((int)f, points.Length - 1);
        Vector3 v3 = i + 1 < points.Length ? Vector3.Lerp(points[i], points[i + 1], f - i) : points[i];
        return transform.TransformPoint(v3);
    }
}

// Moves animationObject along the path over pathTime seconds, facing orientationTarget; sends "OnCameraPathOver" at the end
public class CameraPathAnimator : MonoBehaviour
{
    public CameraPath cameraPath;
    public Transform animationObject;
    public Transform orientationTarget;
    public float pathTime = 10f;
    public float percentage;
    public bool isPlaying;

    public void Play()
    {
        percentage = 0f;
        isPlaying = true;
    }

    public void Stop()
    {
        isPlaying = false;
    }

    void Update()
    {
        if (!isPlaying) return;
        percentage = pathTime > 0f ? Mathf.Clamp01(percentage + Time.deltaTime / pathTime) : 1f;
        if (animationObject != null)
        {
            if (cameraPath != null) animationObject.position = cameraPath.GetPathPosition(percentage);
            if (orientationTarget != null) animationObject.LookAt(orientationTarget);
        }
        if (percentage < 1f) return;
        isPlaying = false;
        gameObject.SendMessage("OnCameraPathOver", SendMessageOptions.DontRequireReceiver);
    }
}
