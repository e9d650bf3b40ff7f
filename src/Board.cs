/*
 * Builds a square grid of cells from the picture held by WanCtrl, shuffles them, and then lets the
 * player drag one cell at a time with the left mouse button. Start clones the template once per
 * grid slot and calls Mix. Update selects on press, follows the pointer while the button is held,
 * and hands off to Drop on release. Every placement goes through Place, so curPos and the
 * on-screen position stay matched. OnEnable and OnDisable subscribe the hint handler, which shows
 * the whole picture for two seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 拼图：把WanCtrl拍下的汉字图片切成格子打乱，鼠标拖动交换格子，全部归位后派发LiteracySuccess
/// </summary>
public class Board : MonoBehaviour
{
    /// <summary>
    /// 格子模板，和提示时显示的整张图
    /// </summary>
    public Cell cellModel;
    public MeshRenderer preview;
    public int sizeBoard = 3;
    public int sizeCell = 100;

    private List<Cell> cells = new List<Cell>();
    private Cell selected;
    private Vector3 selectedFrom;
    private bool finished;

    void Start()
    {
        // WanCtrl must already hold the texture when Start runs. Its width and height are passed
        // to every cell.
        Texture2D texture = Singleton<WanCtrl>.Instance.texture2D;
        // The copied material goes onto the template before cloning, so every clone starts with
        // the picture, and the preview shares the same material.
        Material material = new Material(cellModel.mesh.sharedMaterial);
        material.mainTexture = texture;
        cellModel.mesh.sharedMaterial = material;
        preview.sharedMaterial = material;
        // The preview covers the whole board, for example 3 × 100 = 300 units square.
        preview.transform.localScale = new Vector3(sizeBoard * sizeCell, sizeBoard * sizeCell, 1);
        // Cells are added row by row, so cells[y * sizeBoard + x] is slot (x, y).
        for (int y = 0; y < sizeBoard; y++)
        {
            for (int x = 0; x < sizeBoard; x++)
            {
                Cell cell = Instantiate(cellModel.gameObject, transform).GetComponent<Cell>();
                cell.name = string.Format("Cell {0}-{1}", x, y);
                cell.SetData(new DC_Cell { posX = x, posY = y, sizeBoardX = sizeBoard, sizeBoardY = sizeBoard, sizePictX = texture.width, sizePictY = texture.height, sizeCellX = sizeCell, sizeCellY = sizeCell });
                cell.gameObject.SetActive(true);
                cells.Add(cell);
            }
        }
        Mix();
    }

    /// <summary>
    /// 打乱格子的位置，保证不是原样
    /// </summary>
    private void Mix()
    {
        List<Vector3> places = new List<Vector3>();
        foreach (Cell cell in cells)
        {
            places.Add(cell.rightPos);
        }
        // Shuffling runs only with two or more cells. solved starts true, and the loop repeats a
        // Fisher-Yates shuffle until at least one cell lands off its right slot.
        bool solved = places.Count > 1;
        while (solved)
        {
            for (int i = places.Count - 1; i > 0; i--)
            {
                int j = Random.Range(0, i + 1);
                Vector3 place = places[i];
                places[i] = places[j];
                places[j] = place;
            }
            for (int i = 0; i < places.Count; i++)
            {
                // This stays true only if every shuffled place equals that cell's rightPos.
                solved = solved && places[i] == cells[i].rightPos;
            }
        }
        for (int i = 0; i < cells.Count; i++)
        {
            Place(cells[i], places[i]);
        }
    }

    /// <summary>
    /// Hit tests and the win check read curPos, so it must change together with the transform.
    /// </summary>
    private void Place(Cell cell, Vector3 pos)
    {
        cell.curPos = pos;
        cell.transform.localPosition = pos;
    }

    void OnEnable()
    {
        ModuleManager.Instance.gameDataEvent.AddEventListener(EventId.PintuPreviewImage, PreviewImage);
    }

    void OnDisable()
    {
        ModuleManager.Instance.gameDataEvent.RemoveEventListener(EventId.PintuPreviewImage, PreviewImage);
    }

    /// <summary>
    /// 提示：显示整张图一会儿
    /// </summary>
    private void PreviewImage(string value)
    {
        // Stopping every coroutine restarts the two-second preview on repeated hints.
        StopAllCoroutines();
        StartCoroutine(ShowPreview());
    }

    private IEnumerator ShowPreview()
    {
        preview.gameObject.SetActive(true);
        yield return new WaitForSeconds(2);
        preview.gameObject.SetActive(false);
    }

    void Update()
    {
        if (finished)
        {
            return;
        }
        // The pointer is turned into an offset from the board's position, and z is zeroed so it
        // can match slot positions.
        Vector3 point = Camera.main.ScreenToWorldPoint(Input.mousePosition) - transform.position;
        point.z = 0;
        if (Input.GetMouseButtonDown(0))
        {
            selected = CellAt(point);
            if (selected != null)
            {
                selectedFrom = selected.curPos;
                selected.transform.SetAsLastSibling();
            }
        }
        if (selected == null)
        {
            return;
        }
        // While the button is held, only the transform moves. curPos keeps the starting slot until
        // Drop.
        if (Input.GetMouseButton(0))
        {
            selected.transform.localPosition = point;
        }
        else
        {
            Drop(point);
        }
    }

    /// <summary>
    /// The hit area is a square sizeCell wide around each curPos. With 100, the point must be
    /// within 50 units on both axes, and on a shared edge the earlier cell in the list wins.
    /// </summary>
    private Cell CellAt(Vector3 point)
    {
        foreach (Cell cell in cells)
        {
            if (Mathf.Abs(point.x - cell.curPos.x) <= sizeCell / 2f && Mathf.Abs(point.y - cell.curPos.y) <= sizeCell / 2f)
            {
                return cell;
            }
        }
        return null;
    }

    /// <summary>
    /// 放下时和目标位置的格子交换，放在拼图外面就回到原位
    /// </summary>
    private void Drop(Vector3 point)
    {
        Cell cell = selected;
        selected = null;
        cell.curPos = selectedFrom;
        // Dropping onto its own slot returns the same cell, which is put back at selectedFrom.
        Cell other = CellAt(point);
        if (other == null)
        {
            Place(cell, selectedFrom);
            return;
        }
        Place(cell, other.curPos);
        if (other != cell)
        {
            Place(other, selectedFrom);
        }
        // Every drop checks all cells. Once the board is solved, finished makes Update return
        // early, so LiteracySuccess is sent only once.
        foreach (Cell c in cells)
        {
            if (c.curPos != c.rightPos)
            {
                return;
            }
        }
        finished = true;
        ModuleManager.Instance.gameDataEvent.Dispatch(EventId.LiteracySuccess);
    }
}
