/*
 * Runs the inventory popup, which counts as the static instance only while enabled. Clicks move
 * items into or out of the quick-slot list. A drag sets DropItem; drag-over and drag-out on quick
 * slots set or clear TargetItem. Drag-end copies data onto the target, or hides a quick slot
 * dropped on nothing, then clears both.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class InventoryPopup : MonoBehaviour
{
    public static InventoryPopup Instance = null;

    public static EditorItem DropItem;
    public static EditorItem TargetItem;




    public List<EditorItem> QuickSlot = new List<EditorItem>();

    private void OnEnable()
    {
        Instance = this;
    }
    private void OnDisable()
    {
        Instance = null;
    }


    private void Update()
    {
        //DropItem SetImagePosition MousePosition
        if (Input.GetMouseButton(0) && DropItem != null)
        {
            // While the left button is held, the dragged sprite follows the cursor in world space.
            DropItem.SetImagePosition(Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0)));
        }
    }

    public void OnCloseButtonClick()
    {
        // This only slides the popup to local Y 1550 over one second; the popup stays enabled, so
        // Instance stays set.
        transform.DOLocalMoveY(1550f, 1f);
    }


    public void OnClick(EditorItem item)
    {
        //item이 퀵슬롯인지 판단
        if (item.isQuickSlot)
        {
            //빼기
            EditorItem deleteItem = QuickSlot.Find(temp => temp == item);
            // Find compares by reference, so it returns the clicked item only if that item is in
            // QuickSlot. Hiding the item marks its slot empty.
            deleteItem.SetImageDisable();
        }
        else
        {
            //넣기
            for (int i = 0; i < QuickSlot.Count; i++)
            {
                // The first inactive slot counts as free; if every slot is active, the click does
                // nothing. The slot then shares the clicked item's data object rather than a copy.
                if (QuickSlot[i].GetImageActive() == false)
                {
                    QuickSlot[i].SetImageEnable();
                    QuickSlot[i].data = item.data;

                    QuickSlot[i].MainSprite.spriteName = item.data.SpriteName;
                    break;
                }
            }
        }
    }



    public void OnDragStart(EditorItem item)
    {
        DropItem = item;
    }
    public void OnDragEnd(EditorItem item)
    {
        if (TargetItem != null)
        {
            // Data moves only if the item ending the drag is the one that started it.
            if (DropItem == item)
            {
                //타겟에 DropItem을 할수 있도록 한다.
                TargetItem.data = DropItem.data;
                TargetItem.MainSprite.spriteName = DropItem.data.SpriteName;
            }
        }
        else
        {
            //퀵슬롯에서 끌고나온 상황 퀵슬롯에서는 삭제를 수행합니다.
            if(item.isQuickSlot)
            {
                item.SetImageDisable();
            }
        }

        // This runs after either branch, so the dragged sprite returns home and the drag state is
        // cleared.
        DropItem.ResetImagePosition();
        DropItem = null;
        TargetItem = null;
    }


    public void OnDragOver(EditorItem item)
    {
        if(DropItem != null)
        {
            // Only quick slots can become drop targets.
            if(item.isQuickSlot)
            {
                TargetItem = item;
                Debug.Log("OnDragOver");

            }
        }
    }


    public void OnDragOut(EditorItem item)
    {
        if (DropItem != null)
        {
            if (item.isQuickSlot)
            {
                TargetItem = null;
                Debug.Log("OnDragOut");

            }
        }
    }


}
