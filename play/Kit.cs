/*
 * Creates scene objects under an optional parent and attaches the components menus use: a plain
 * object, a tappable button with a collider and click receiver, a label and a sprite. Each builder
 * first calls Obj, so each returned component sits on a new object.
 */
using System;
using UnityEngine;

namespace Play
{
    /// <summary>
    /// Small helpers that make scene objects the plainest way, as the editor would have laid them out.
    /// </summary>
    public static class Kit
    {
        public static GameObject Obj(string name, Transform parent = null, bool active = true)
        {
            var go = new GameObject(name);
            // Passing false keeps the new object's default local position, rotation and scale, so
            // it sits at the parent's origin instead of keeping its world placement.
            if (parent != null) go.transform.SetParent(parent, false);
            if (!active) go.SetActive(false);
            return go;
        }

        public static GameObject Obj(string name, GameObject parent, bool active = true)
        {
            // A null parent passes through to the Transform overload and leaves the object at the
            // root.
            return Obj(name, parent == null ? null : parent.transform, active);
        }

        public static T Add<T>(GameObject go) where T : Component
        {
            // Returns the component already on the object when there is one, so repeated calls
            // never add a second copy.
            return go.GetComponent<T>() ?? go.AddComponent<T>();
        }

        /// <summary>A button: a collider to tap and the click handler with its click type.</summary>
        public static GUIClickEventReceiver Click(GameObject parent, string name, ClickType type, bool active = true)
        {
            GameObject go = Obj(name, parent, active);
            go.AddComponent<BoxCollider>();
            var receiver = go.AddComponent<GUIClickEventReceiver>();
            receiver.clickType = type;
            return receiver;
        }

        public static UILabel Label(GameObject parent, string name, string text = "")
        {
            var label = Obj(name, parent).AddComponent<UILabel>();
            label.text = text;
            return label;
        }

        public static UISprite Sprite(GameObject parent, string name, string spriteName = "")
        {
            var sprite = Obj(name, parent).AddComponent<UISprite>();
            sprite.spriteName = spriteName;
            return sprite;
        }
    }
}
