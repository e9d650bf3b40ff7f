/*
 * Places one tile of the picture at its solved slot, with the grid centred on the origin and row 0
 * at the top. For example, on a 3 × 3 board with cells of 100, slot (0, 0) has rightPos (-100,
 * 100).
 */
using UnityEngine;

public class Cell : MonoBehaviour
{
    public MeshRenderer mesh;

    public CellDraw draw;

    public DC_Cell data;

    public Vector3 rightPos;
    public Vector3 curPos;

    public void SetData(DC_Cell data)
    {
        this.data = data;

        rightPos = new Vector3(data.posX * data.sizeCellX - data.sizeBoardX * data.sizeCellX / 2f + data.sizeCellX / 2f,
            -data.posY * data.sizeCellY + data.sizeBoardY * data.sizeCellY / 2f - data.sizeCellY / 2f, 0);
        mesh.transform.localScale = new Vector3(data.sizeCellX * 2, data.sizeCellY * 2, 1);

        // Each cell gets its own material copy, which OnDestroy removes. The texture is scaled to
        // one tile, and for row 0 the v offset is 1 − 1/3, the top third.
        mesh.sharedMaterial = new Material(mesh.sharedMaterial);
        mesh.sharedMaterial.SetTextureScale("_MainTex", new Vector2(1.0f / data.sizeBoardX, 1.0f / data.sizeBoardY));
        mesh.sharedMaterial.SetTextureOffset("_MainTex", new Vector2(data.posX * 1.0f / data.sizeBoardX, 1 - (data.posY + 1) * 1.0f / data.sizeBoardY));
    }

    void OnDestroy()
    {
        Destroy(mesh.sharedMaterial);
    }
}
