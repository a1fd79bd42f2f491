using UnityEngine;

public class EditorModeManager : MonoBehaviour
{
    public InventoryPopup Inventory;
    /// <summary>
    /// Holds scene references only; no behaviour uses them here.
    /// </summary>
    public EditorMap EditorMap;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
