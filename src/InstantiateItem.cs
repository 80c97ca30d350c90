/*
 * Tags a prefab with the name it is registered and looked up by.
 */
using UnityEngine;

public class InstantiateItem : MonoBehaviour
{
    public string NameItem;
}
