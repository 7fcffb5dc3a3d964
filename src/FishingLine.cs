/*
 * Draws a smoothed line through a chain of transforms. Each LateUpdate reads the transforms'
 * current positions, passes them to Curver.MakeSmoothCurve with 3.0f, and copies the returned
 * points into the LineRenderer.
 */
using UnityEngine;

public class FishingLine : MonoBehaviour {
    private Color c1 = Color.red;
    private Color c2 = Color.yellow;

    public Transform[] interpolation_transforms;
    public LineRenderer lineRenderer;
    private Vector3[] interpolation_pnts;

    // Use this for initialization
    void Start () {
        ResetPoints();
        lineRenderer.sortingLayerName = "foreground";
        lineRenderer.sortingOrder = 10;

    }

    void ResetPoints(){
        interpolation_pnts = new Vector3[interpolation_transforms.Length];

        // ReSet interpolation_pnts to line transform positions
        for (int i = 0; i < interpolation_transforms.Length; i++)
        {
            interpolation_pnts[i] = (interpolation_transforms[i].position);
        }
        // The vertex count below is taken from this returned array, not from the number of
        // transforms.
        interpolation_pnts = Curver.MakeSmoothCurve(interpolation_pnts, 3.0f);

        lineRenderer.SetVertexCount(interpolation_pnts.Length);
        int cnt = 0;
        foreach (Vector3 v in interpolation_pnts)
        {
            lineRenderer.SetPosition(cnt, v);
            cnt++;
        }
    }

    // Update is called once per frame
    void LateUpdate () {
        // LateUpdate runs after every Update, so the line uses positions from this frame.
        ResetPoints();


	}
}
