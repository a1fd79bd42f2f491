/*
 * Keeps up to ten editor items on a board, one per stack slot, and tells the map this board is the
 * target when it is selected or clicked while hovered.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class EditorBoard : MonoBehaviour
{
    private EditorItem[] Items = new EditorItem[10];

    public UISprite[] ItemImage = new UISprite[10];

    public void InsertItem(EditorItem item)
    {
        EditorItemData data = item.data;

        // StackIndex picks both the item slot and the sprite that shows it, so a value outside 0
        // to 9 throws.
        Items[data.StackIndex] = item;

        ItemImage[data.StackIndex].spriteName = data.SpriteName;
    }

    public void OnSelect()
    {
        EditorMap.Instance.OnSelect(this);
    }

    public void OnHoverOver()
    {
        if(Input.GetMouseButtonDown(0))
        {
            EditorMap.Instance.OnSelect(this);
        }
    }
}
