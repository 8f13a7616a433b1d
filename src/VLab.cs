/*
 * Transform helpers: find a child's object by name, destroy every child, and clone a prefab under
 * a parent.
 */
using UnityEngine;

public static class VLab {
    public static GameObject findChildObj(Transform parent, string name) {
        return parent.Find(name).gameObject;
    }

    public static void destroyAllChild(Transform parent) {
        foreach (Transform child in parent) {
            Object.Destroy(child.gameObject);
        }
    }

    public static GameObject spawnObj(GameObject prefab, Transform parent) {
        return Object.Instantiate(prefab, parent);
    }
}
