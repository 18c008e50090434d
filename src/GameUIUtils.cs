/*
 * Builds a name-to-GameObject lookup over a whole UI hierarchy and places view prefabs under a
 * parent. CollectAllGameObjects starts a depth-first walk from the root. The walk stores each node
 * before visiting its children, so every descendant, and the root itself, ends up in one
 * dictionary keyed by name.
 */
using System.Collections.Generic;
using UIFrameWork;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 界面参与相关的工具方法
/// </summary>
public class GameUIUtils
{
    
    //-----将gameobject下的所有子节点名称和位置存放到字典中.
    public static Dictionary<string, GameObject> CollectAllGameObjects(GameObject _RootGameObject)
    {
        Dictionary<string, GameObject> objectMap = new Dictionary<string, GameObject>();

        CollectAllGameObject(ref objectMap, _RootGameObject);

        return objectMap;
    }

    // 遍历子控件, 这样名字不能一样.
    private static void CollectAllGameObject(ref Dictionary<string, GameObject> objectMap, GameObject _GameObject)
    {
        // Duplicate names overwrite: the node visited later wins, e.g. two sibling children both
        // named "Icon" leave the second child's object in the map.
        if (objectMap.ContainsKey(_GameObject.name))
        {
            objectMap[_GameObject.name] = _GameObject;
        }
        else
        {
            objectMap.Add(_GameObject.name, _GameObject);
        }

        // 遍历所有子元素.
        for (int i = 0; i < _GameObject.transform.childCount; i++)
        {
            CollectAllGameObject(ref objectMap, _GameObject.transform.GetChild(i).gameObject);
        }
    }


    public static GameObject AddViewByPrefab(GameObject _Prefab, GameObject _UIRoot, int sibIdx = -1)
    {

        // A null prefab returns null without touching _UIRoot.
        if (_Prefab == null)
        {
            return null;
        }

        Transform parentTransform = _UIRoot.transform;
        // Passing false for worldPositionStays keeps the prefab's local position, rotation and
        // scale relative to the new parent.
        var view = GameObject.Instantiate(_Prefab, parentTransform, false);

        // Only indices above zero are applied; the default -1 and also 0 leave the view where
        // Instantiate put it, as the last child.
        if (sibIdx > 0)
        {
            view.transform.SetSiblingIndex(sibIdx);
        }

        return view;
    }
}
