/*
 * Extension and static helpers for Unity scene hierarchies and UI. The parenting helpers call
 * SetParent and then reset the child's local position, and the addChild variants also reset scale
 * and, for GameObjects, rotation and layer, so a new child sits at its parent's origin. The search
 * helpers walk a Transform and all its descendants, including inactive ones, and return the first
 * name match or every component of a type. SetEnable tints Image components and toggles the
 * Collider2D, and InvalidateBtn applies it only to shown objects.
 */
using System;
using System.Text;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

static public class UnityHelper
{
    // Transform.SetParent を実行後、自身のローカル位置をリセットする
    public static void setParent(this Transform tr, Transform parent, bool worldPositionStays = true)
    {
        tr.SetParent(parent, worldPositionStays);
        // Because the local position is zeroed afterwards, worldPositionStays only affects the
        // rotation and scale that are kept.
        tr.localPosition = Vector3.zero;
    }

    // ボタンUIの見た目と当たり判定をコントロールする (show == true && enable == false のときはスプライトの色をグレーにする)
	public static void InvalidateBtn(this GameObject obj, bool show, bool enable)
    {
        // A hidden object keeps its current tint and collider state; these are updated only while
        // the object is shown.
        obj.SetActive(show);
        if (show) {
            SetEnable(obj, enable);
        }
	}

    public static void SetEnable(this GameObject obj, bool val) {
        // Without includeInactive, images under inactive children are not tinted. White leaves the
        // sprite colors as drawn, while gray darkens them.
        var images = obj.GetComponentsInChildren<Image>();
        for (int i=0; i<images.Length; i++) {
            images[i].color = val ? Color.white : Color.gray;
        }

        // Only a Collider2D on obj itself is toggled; colliders on its children are not.
        var collider = obj.GetComponent<Collider2D>();
        if (collider != null) {
            collider.enabled = val;
        }
    }

    /// <summary>
    /// 指定した名前をもつ最初の UnityEngine.GameObject への参照を返す。
    /// </summary>
    public static GameObject findChild(GameObject obj, string name)
	{
        // GameObject 直下の gameObject しか見つからなかったので
        // 子孫も再帰的に探索するために GameObject.Find は使わない。
		Component[] trans = obj.GetComponentsInChildren (typeof(Transform), true);

        // The list includes obj itself and inactive descendants in depth-first order. The first
        // name match wins, compared case-insensitively under the current culture.
        foreach (Transform t in trans)
		{
			if( String.Equals( t.gameObject.name , name , StringComparison.CurrentCultureIgnoreCase ) ){
				return t.gameObject;
			}
		}

		return null;
	}

	public static Transform findTransform(GameObject obj, string name)
	{
        // GameObject 直下の gameObject しか見つからなかったので
        // 子孫も再帰的に探索するために GameObject.Find は使わない。
		Component[] trans = obj.GetComponentsInChildren (typeof(Transform), true);

        foreach (Transform t in trans)
		{
			// Unlike in findChild, this match is exact and case-sensitive.
			if( t.gameObject.name == name ){
				return t;
			}
		}

		return null;
	}

	public static void addChild(this GridLayoutGroup grid, Transform child)
	{
		// The implicit bool also treats a destroyed Transform as missing.
		if (!child)
			return;

		child.setParent(grid.transform);
		// SetParent keeps world scale by default, so the scale is reset to one to match the grid's
		// space.
		child.transform.localScale = Vector3.one;
		child.transform.localPosition = Vector3.zero;
	}

	public static void setLayer(int newLayer, GameObject obj)
	{
		if (obj == null)
			return;
		setLayer (newLayer, obj.transform);
    }

    public static void setLayer(int newLayer, Transform tr)
    {
        if (tr == null)
            return;
        // Recurses through every child, active or not, so the whole subtree moves to newLayer.
        tr.gameObject.layer = newLayer;
        for (int i = 0; i < tr.childCount; i++)
        {
            setLayer(newLayer, tr.GetChild(i));
        }
    }

    public static void setActive(this MonoBehaviour comp, bool onoff)
    {
        comp.gameObject.SetActive(onoff);
    }

    public static void addChild(this GameObject parent, GameObject go)
    {
        if (go != null && parent != null)
        {
            Transform t = go.transform;
            t.setParent(parent.transform);
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
            // Only go itself takes the parent's layer; its children keep their own.
            go.layer = parent.layer;
        }
    }

    // リストのデータを使ってプレファブを並べる
	public static void FillGridWithPrefab<DataType>(GridLayoutGroup grid, IEnumerable<DataType> datas, GameObject prefab, Action<GameObject, DataType> initFunc)
    {
        foreach (var data in datas)
        {
            // One instance is made per item in enumeration order, so the grid order follows datas;
            // initFunc runs after the instance is parented and scaled.
            var go = GameObject.Instantiate(prefab);
            go.transform.setParent(grid.transform);
            go.transform.localScale = Vector3.one;

            // initFunc(gameObject, item)
            initFunc.Invoke(go, data);
        }
    }

    // tr で指定したTransform までの階層を tok で連結した文字列として返す
    public static string getPath(Transform tr, bool rootPath = true, string tok = "/")
    {
        StringBuilder path = new StringBuilder();

        path.Append(tr.name);
        tr = tr.parent;
        while (tr)
        {
            // Each ancestor is prepended, so the root comes first; e.g. Canvas > Panel > Button
            // gives /Canvas/Panel/Button, or Canvas/Panel/Button when rootPath is false.
            path.Insert(0, tr.name + tok);
            tr = tr.parent;
        }

        if (rootPath)
        {
            path.Insert(0, tok);
        }

        return path.ToString();
    }

    public static List<T> findComponentsAll<T>(Transform tr)
    {
        List<T> list = new List<T>();
        doFindComponentsAll<T>(tr, list);
        return list;
    }

    private static void doFindComponentsAll<T>(Transform tr, List<T> list)
    {
        // Visits tr before its children, so the list is in depth-first pre-order starting with tr;
        // at most one component per object is collected, because GetComponent returns only the
        // first.
        var tt = tr.GetComponent<T>();
        if (tt != null)
        {
            list.Add(tt);
        }

        for (int i = 0; i < tr.childCount; i++)
        {
            var child = tr.GetChild(i);
            doFindComponentsAll<T>(child, list);
        }
    }
}
