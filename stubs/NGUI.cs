// Stand-in for the NGUI asset's sprite and atlas, not NGUI itself: only the members that src/ calls.
using System.Collections.Generic;
using UnityEngine;

public class UISprite : MonoBehaviour
{
    public string spriteName;
    public UIAtlas atlas;
}

public class UIAtlas
{
    public List<UISpriteData> spriteList = new List<UISpriteData>();
}

public class UISpriteData
{
    public string name;
}
