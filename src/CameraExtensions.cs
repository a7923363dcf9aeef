using UnityEngine;

public static class CameraExtensions
{
    /// <summary>
    /// The width and height that an orthographic camera shows, as x and y. For example, size 3 at
    /// aspect 5/3 gives (10, 6, 0).
    /// </summary>
    public static Vector3 GetOrtographicDrawingSize(this Camera camera)
    {
        float height = 2 * camera.orthographicSize;
        return new Vector3(height * camera.aspect, height, 0);
    }
}
