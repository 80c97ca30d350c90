using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class InstantiateManager : MonoBehaviour
{
    public static InstantiateManager Instance;
    public InstantiateItem[] BaseInstantiateItems;
    public Transform InstantiatePlace;

    private Dictionary<string, InstantiateItem> InstantiateItems;

    private void Awake()
    {
        // The last instance to Awake owns the static Instance, and DontDestroyOnLoad keeps it
        // across scene loads.
        Instance = this;
        DontDestroyOnLoad(this);
        InstantiateItems = new Dictionary<string, InstantiateItem>();

        for (int i = 0; i < BaseInstantiateItems.Length; i++)
        {
            InstantiateItem item = BaseInstantiateItems[i];
            // Each template gets one copy parked under InstantiatePlace; GetObject clones that
            // copy, not the template.
            InstantiateItem instantiateItem = Instantiate(item);
            instantiateItem.transform.SetParent(InstantiatePlace);

            // Dictionary.Add throws on a duplicate NameItem, which stops registration of the
            // remaining items.
            InstantiateItems.Add(item.NameItem, instantiateItem);
        }
    }

    /// <summary>
    /// Instantiate a copy of a registered item
    /// </summary>
    /// <returns>GameObject or a compoment of this item (like Text, Image...)</returns>
    public T GetObject<T>(string nameItem)
    {
        // Unknown names return default(T), which is null for reference types.
        if (InstantiateItems.ContainsKey(nameItem))
        {
            InstantiateItem item = Instantiate(InstantiateItems[nameItem]);
            return item.gameObject.GetComponent<T>();
        }

        return default(T);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
