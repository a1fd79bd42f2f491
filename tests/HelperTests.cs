/*
 * Checks the helpers Cloner.DeepCopy, Singleton and Token on their own, without the editor scene.
 * The cases cover copies of lists, arrays, nulls and cycles, finding or making a component, and
 * holding a token's type and value.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The tests share the Unity stand-in's static scene and the scripts' statics.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class HelperTests
{
    private class Found : MonoBehaviour
    {
    }

    private class Missing : MonoBehaviour
    {
    }

    private class Named
    {
        public string Name { get; set; } = "unnamed";
    }

    private class Node : Named
    {
        public Node Parent;
    }

    [Fact]
    public void DeepCopyCopiesListsAndArraysWithoutSharingThem()
    {
        var data = new EditorItemData { StackIndex = 3, SpriteName = "tree_01", SpriteNameMenu = new List<string> { "tree_01", "tree-2" } };

        EditorItemData copy = Cloner.DeepCopy(data);

        Assert.NotSame(data.SpriteNameMenu, copy.SpriteNameMenu);
        Assert.Equal(data.SpriteNameMenu, copy.SpriteNameMenu);
        // ItmeIndex, left unset here, is expected at -1 in the copy.
        Assert.Equal((3, "tree_01", -1), (copy.StackIndex, copy.SpriteName, copy.ItmeIndex));

        var array = new[] { data, null };
        EditorItemData[] copied = Cloner.DeepCopy(array);

        Assert.NotSame(array, copied);
        Assert.NotSame(data, copied[0]);
        Assert.Equal("tree_01", copied[0].SpriteName);
        // A null element stays null in the copied array.
        Assert.Null(copied[1]);

        var child = new Node { Name = "child", Parent = new Node { Name = "root" } };
        // The two nodes point at each other, a cycle the copy must keep without looping.
        child.Parent.Parent = child;

        Node node = Cloner.DeepCopy(child);

        Assert.Equal(("child", "root"), (node.Name, node.Parent.Name));
        // The cycle closes on the copy itself, not on the original.
        Assert.Same(node, node.Parent.Parent);
        Assert.NotSame(child.Parent, node.Parent);
    }

    [Fact]
    public void DeepCopyRejectsANullRoot()
    {
        Assert.Throws<ArgumentNullException>(() => Cloner.DeepCopy<EditorItemData>(null));
    }

    [Fact]
    public void SingletonFindsTheActiveComponentOrMakesOne()
    {
        Found found = new GameObject("found").AddComponent<Found>();

        Assert.Same(found, Singleton<Found>.Instance);

        Missing made = Singleton<Missing>.Instance;

        // A made component sits on a new object named after its type's full name, here
        // HelperTests+Missing.
        Assert.Equal(typeof(Missing).ToString(), made.gameObject.name);
        Assert.Same(made, UnityEngine.Object.FindObjectOfType(typeof(Missing)));
    }

    [Fact]
    public void TokenHoldsItsTypeAndValue()
    {
        // The cast is needed because TokenType declares no members.
        var token = new Token((TokenType)1, "if");

        Assert.Equal(((TokenType)1, "if"), (token.Type, token.Value));
    }
}
