/*
 * On Awake, rewrites the camera's projection scale to the design aspect, stretching the view to
 * fit the screen.
 */
using UnityEngine;

public class StretchCamera : MonoBehaviour {
    public float designWidth = 480f;
    public float designHeight = 800f;

    private void Awake() {
        // This works out to m11 = 1/size and m00 = designHeight/(size × designWidth); e.g. size 5
        // at 480 × 800 gives 0.2 and about 0.333.
        var orthographicSize = designHeight / GetComponent<Camera>().orthographicSize;
        var scaleY = orthographicSize / designHeight;
        var scaleX = orthographicSize / designWidth;
        var projectionMatrix = GetComponent<Camera>().projectionMatrix;
        projectionMatrix.m00 = scaleX;
        projectionMatrix.m11 = scaleY;
        GetComponent<Camera>().projectionMatrix = projectionMatrix;
    }
}
