/*
 * Keeps a global, static registry that groups ContainerItem objects by their ContainerType.
 */
using System.Collections.Generic;
using UnityEngine;

public class NeonJumpController : MonoBehaviour
{
    public static Dictionary<ContainerType, List<ContainerItem>> ContainerItems = new Dictionary<ContainerType, List<ContainerItem>>();

    public static void RegisterItem(ContainerItem item)
    {
        // The first item of a type creates its list and later items append to it, so registering
        // the same item twice stores it twice.
        if (ContainerItems.ContainsKey(item.ContainerType))
        {
            ContainerItems[item.ContainerType].Add(item);
            return;
        }
        ContainerItems.Add(item.ContainerType, new List<ContainerItem>
        {
            item
        });
    }
}
