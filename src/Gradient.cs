/*
 * A UI mesh effect that tints a graphic's vertices with a vertical gradient, from bottomColor at
 * the lowest vertex to topColor at the highest. ModifyMesh expands the mesh into a triangle vertex
 * stream, recolours that stream, and rebuilds the mesh from it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

[AddComponentMenu("UI/Effect/Gradient")]
public class Gradient : BaseMeshEffect
{
    [SerializeField]
    private Color32 bottomColor = Color.black;

    [SerializeField]
    private Color32 topColor = Color.black;

    public override void ModifyMesh(VertexHelper vh)
    {
        if (!IsActive())
        {
            return;
        }

        List<UIVertex> vertexList = new List<UIVertex>();
        vh.GetUIVertexStream(vertexList);

        int count = vertexList.Count;
        ApplyGradient(vertexList, 0, count);
        // The stream is a triangle list, so the mesh is cleared and rebuilt with
        // AddUIVertexTriangleStream rather than edited in place.
        vh.Clear();
        vh.AddUIVertexTriangleStream(vertexList);
    }

    private void ApplyGradient(List<UIVertex> vertexList, int start, int end)
    {
        float bottomY = float.MaxValue;
        float topY = float.MinValue;
        // The first pass finds the lowest and highest vertex heights across the stream.
        for (int i = 0; i < end; ++i)
        {
            UIVertex vertex = vertexList[i];
            float y = vertex.position.y;
            if (y > topY)
            {
                topY = y;
            }
            if (y < bottomY)
            {
                bottomY = y;
            }
        }

        float uiHeight = topY - bottomY;
        for (int j = 0; j < end; j++)
        {
            UIVertex vertex = vertexList[j];
            // The blend fraction is the height above the lowest vertex divided by the total
            // height. For example, with a bottom of 0, a top of 40 and a vertex at 10, the colour
            // is 25% of the way to topColor.
            vertex.color = Color32.Lerp(bottomColor, topColor, (vertex.position.y - bottomY) / uiHeight);
            vertexList[j] = vertex;
        }
    }
}
