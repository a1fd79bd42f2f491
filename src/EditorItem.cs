/*
 * Holds each item's data and a sprite view. At start it collects every atlas sprite whose name
 * matches the current one once digits, hyphens and underscores are removed. Click and drag events
 * go to the inventory popup while one is active; without a popup, clicks go to the map and drags
 * are dropped.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;


[System.Serializable]
public class EditorItemData
{
    //StackIndex로 보드가 첫번째 두번째 세번째 목록을 가져야합니다.

    //보드 맨 상단 스택은 0 최대 9
    public int StackIndex;

    public string SpriteName = string.Empty;

    //인벤토리에서 확인되는 상황을 정리해놓음
    public List<string> SpriteNameMenu = new List<string>();//인벤토리에서 가지고있는 이미지

    public int ItmeIndex = -1;//초기 세팅값
}
 

public class EditorItem : MonoBehaviour
{
    public EditorItemData data;

    public UISprite MainSprite;
    public bool isQuickSlot;

    private Vector3 StartPos = Vector3.zero;

    void Start()
    {
        // The list is emptied first so serialized or earlier entries don't stay next to the
        // rebuilt ones.
        data.SpriteNameMenu.Clear();

        UIAtlas atlas = MainSprite.atlas;

        // Digits and hyphens go first, then underscores. For example, "tree_01" and "tree-2" both
        // reduce to "tree", so both land in SpriteNameMenu, and so does the item's own sprite if
        // the atlas holds it.
        string strippedName = Regex.Replace(MainSprite.spriteName, "[\\d-]", string.Empty);
        strippedName = strippedName.Replace("_", string.Empty);
        for (int i = 0; i < atlas.spriteList.Count; i++)
        {
            string strippedAtlasName = Regex.Replace(atlas.spriteList[i].name, "[\\d-]", string.Empty);
            strippedAtlasName = strippedAtlasName.Replace("_", string.Empty);
            if (strippedName == strippedAtlasName)
            {
                data.SpriteNameMenu.Add(atlas.spriteList[i].name);
            }
        }

        // The world position is saved so ResetImagePosition can put the sprite back after a drag
        // has moved it.
        StartPos = MainSprite.transform.position;

        // The data's sprite name is synced to the sprite shown at start.
        data.SpriteName = MainSprite.spriteName;
    }

    public void ResetImagePosition()
    {
        MainSprite.transform.position = StartPos;
    }

    public void SetImagePosition(Vector3 pos)
    {
        MainSprite.transform.position = pos;
    }

    /// <summary>
    /// This uses activeInHierarchy, so a slot under an inactive parent reads as inactive. The popup
    /// treats an inactive slot as empty.
    /// </summary>
    public bool GetImageActive()
    {
        return MainSprite.gameObject.activeInHierarchy;
    }

    public void SetImageEnable()
    {
        MainSprite.gameObject.SetActive(true);
    }

    public void SetImageDisable()
    {
        MainSprite.gameObject.SetActive(false);
    }

    public void OnClick()
    {
        // The popup takes precedence: while it is enabled, clicks never reach the map.
        if(InventoryPopup.Instance != null)
        {
            InventoryPopup.Instance.OnClick(this);
        }
        else if(EditorMap.Instance != null)
        {
            EditorMap.Instance.OnClick(this);
        }
    }


    public void OnDragStart()
    {
        if(InventoryPopup.Instance != null)
        {
            InventoryPopup.Instance.OnDragStart(this);
        }
        
    }
    public void OnDragEnd()
    {
        if (InventoryPopup.Instance != null)
        {
            InventoryPopup.Instance.OnDragEnd(this);
        }
    }
    public void OnDragOver()
    {
        if (InventoryPopup.Instance != null)
        {
            InventoryPopup.Instance.OnDragOver(this);
        }
    }
    public void OnDragOut()
    {
        if (InventoryPopup.Instance != null)
        {
            InventoryPopup.Instance.OnDragOut(this);
        }
    }
}
