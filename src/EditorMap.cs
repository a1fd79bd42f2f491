/*
 * Builds a 9 by 9 grid of board copies at startup. Static fields record the item clicked last and
 * the board selected last.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class EditorMap : MonoBehaviour
{
    public static EditorMap Instance = null;

    public static EditorItem SelectItem;
    public static EditorBoard TargetBoard;

    public EditorBoard CreateBoard;
    public EditorBoard[][] Boards;

    public int AreaHeight = 100;
    public int AreaWidth = 100;

    private readonly int countX = 9;
    private readonly int countY = 9;

    private void Awake()
    {
        // Instance points to the map that woke most recently. Boards and items reach the map
        // through it.
        Instance = this;

        // Boards is indexed [x][y]. Each copy is parented here and spaced AreaWidth by AreaHeight,
        // so with the defaults Boards[2][3] sits at local (200, 300).
        Boards = new EditorBoard[countX][];
        for(int i = 0; i  < Boards.Length; i++)
        {
            Boards[i] = new EditorBoard[countY];
            for(int j = 0; j  < Boards[i].Length; j++)
            {
                Boards[i][j] = Instantiate(CreateBoard);
                Boards[i][j].transform.parent = transform;
                Boards[i][j].transform.localPosition = new Vector3(i * AreaWidth, j * AreaHeight);
                Boards[i][j].transform.localScale = Vector3.one;
                Boards[i][j].gameObject.SetActive(true);
            }
        }
    }

    public void OnClick(EditorItem item)
    {
        SelectItem = item;
    }

    public void OnSelect(EditorBoard board)
    {
        TargetBoard = board;
    }
}
