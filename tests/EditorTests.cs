/*
 * Each test gets a freshly built editor scene, since xUnit makes a new instance of the class for
 * every test. The tests drive the scripts as input lines would, by calling their event methods,
 * setting the mouse and stepping frames. They then check boards, quick slots and the scripts'
 * statics.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class EditorTests
{
    private readonly EditorScene scene = EditorScene.Build();

    private EditorMap Map => scene.Manager.EditorMap;
    private InventoryPopup Popup => scene.Manager.Inventory;

    private EditorItem Item(string sprite) => (EditorItem)scene.Find(sprite);

    [Fact]
    public void StartRunsEachLineAndPrintsTheScreen()
    {
        var output = new StringWriter();

        // Clicking tree_01 fills the first quick slot, bogus has no target word and is reported,
        // and OnSelect 4,5 sets the target.
        Program.Run(new StringReader("OnClick tree_01\nbogus\nOnSelect 4,5\n"), output);

        Assert.Contains("quick slots: tree_01 hidden hidden", output.ToString());
        Assert.Contains("can't read 'bogus'", output.ToString());
        Assert.Contains("target board: 4,5", output.ToString());
    }

    [Fact]
    public void AwakeLaysOutNineByNineBoardsEachWithItsOwnImages()
    {
        Assert.Same(Map, EditorMap.Instance);
        Assert.Equal(new[] { 9, 9, 9, 9, 9, 9, 9, 9, 9 }, Map.Boards.Select(column => column.Length));
        EditorBoard board = Map.Boards[2][3];
        Assert.Same(Map.transform, board.transform.parent);
        // Board [2][3] sits at (200, 300): 100 units a column and a row.
        Assert.Equal((200f, 300f, 1f), (board.transform.localPosition.x, board.transform.localPosition.y, board.transform.localScale.x));
        Assert.True(board.gameObject.activeInHierarchy);
        Assert.False(Map.CreateBoard.gameObject.activeSelf);
        Assert.Same(board.transform, board.ItemImage[9].transform.parent);
        // 81 boards with ten images each give 810 distinct images, so no copy shares the
        // template's.
        Assert.Equal(810, Map.Boards.SelectMany(column => column).SelectMany(b => b.ItemImage).Distinct().Count());
    }

    [Fact]
    public void StartListsTheSpriteVariantsOfAnItem()
    {
        EditorItem tree = Item("tree_01");

        Assert.Equal(new[] { "tree_01", "tree-2" }, tree.data.SpriteNameMenu);
        Assert.Equal("tree_01", tree.data.SpriteName);
        Assert.Equal(new[] { "house" }, Item("house").data.SpriteNameMenu);
    }

    [Fact]
    public void ClickFillsOrHidesQuickSlotsWhileThePopupIsEnabledAndSelectsOtherwise()
    {
        Item("tree_01").OnClick();

        Assert.Equal(new[] { "tree_01", "hidden", "hidden" }, scene.QuickSlots());
        Assert.Same(Item("tree_01").data, Popup.QuickSlot[0].data);

        Item("rock_1").OnClick();
        Item("house").OnClick();
        // Clicking tree_01 again leaves the filled slots as they were.
        Item("tree_01").OnClick();

        Assert.Equal(new[] { "tree_01", "rock_1", "house" }, scene.QuickSlots());

        Popup.QuickSlot[1].OnClick();

        Assert.Equal(new[] { "tree_01", "hidden", "house" }, scene.QuickSlots());

        Popup.gameObject.SetActive(false);
        Item("house").OnClick();

        Assert.Same(Item("house"), EditorMap.SelectItem);
    }

    [Fact]
    public void DraggedImageFollowsTheMouseAndDropsOnAQuickSlot()
    {
        EditorItem house = Item("house");
        Vector3 start = house.MainSprite.transform.position;
        house.OnDragStart();
        // The camera is at the origin, so after one step the image is expected at world (300,
        // 200).
        Input.SetMouse(300, 200, true);
        PlayerLoop.Step(0.1f);

        Assert.Equal((300f, 200f), (house.MainSprite.transform.position.x, house.MainSprite.transform.position.y));

        Input.SetMouse(300, 200, false);
        Popup.QuickSlot[1].OnDragOver();
        house.OnDragEnd();

        Assert.Same(house.data, Popup.QuickSlot[1].data);
        Assert.Equal("house", Popup.QuickSlot[1].MainSprite.spriteName);
        Assert.Equal(start, house.MainSprite.transform.position);

        EditorItem slot = Popup.QuickSlot[1];
        slot.SetImageEnable();
        slot.OnDragStart();
        slot.OnDragOver();
        // Dragging out of the slot before the drag ends leaves it hidden.
        slot.OnDragOut();
        slot.OnDragEnd();

        Assert.False(slot.GetImageActive());
    }

    [Fact]
    public void BoardIsSelectedOnSelectAndOnHoverOnlyWhenTheButtonGoesDown()
    {
        Map.Boards[4][5].OnSelect();

        Assert.Same(Map.Boards[4][5], EditorMap.TargetBoard);

        // A hover counts only in the frame of the press: the step's EndFrame clears it, so the
        // second hover with the button still held is ignored, while a release and press with no
        // step between count again.
        Input.SetMouse(0, 0, false);
        Map.Boards[2][2].OnHoverOver();
        Input.SetMouse(0, 0, true);
        PlayerLoop.Step(0.1f);
        Map.Boards[2][2].OnHoverOver();

        Assert.Same(Map.Boards[4][5], EditorMap.TargetBoard);

        Input.SetMouse(0, 0, false);
        Input.SetMouse(0, 0, true);
        Map.Boards[2][2].OnHoverOver();

        Assert.Same(Map.Boards[2][2], EditorMap.TargetBoard);
    }

    [Fact]
    public void InsertItemShowsItsSpriteOnThatBoardAloneAndRejectsAStackIndexOfTen()
    {
        EditorItem rock = Item("rock_1");
        Map.Boards[4][5].InsertItem(rock);

        Assert.Equal("rock_1", Map.Boards[4][5].ItemImage[rock.data.StackIndex].spriteName);
        // Only one image across all boards has a sprite.
        Assert.Single(Map.Boards.SelectMany(column => column).SelectMany(b => b.ItemImage), image => image.spriteName != null);

        // Ten is past the last of the ten images, index 9.
        rock.data.StackIndex = 10;

        Assert.Throws<IndexOutOfRangeException>(() => Map.Boards[4][5].InsertItem(rock));
    }

    [Fact]
    public void CloseButtonSlidesThePopupUpOverOneSecond()
    {
        Popup.OnCloseButtonClick();
        for (int i = 0; i < 5; i++)
            PlayerLoop.Step(0.1f);

        Assert.InRange(Popup.transform.localPosition.y, 1f, 1549f);

        for (int i = 0; i < 5; i++)
            PlayerLoop.Step(0.1f);

        Assert.Equal(1550f, Popup.transform.localPosition.y);
    }
}
