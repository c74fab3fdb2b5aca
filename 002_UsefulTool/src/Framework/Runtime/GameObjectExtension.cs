/*
 * Extension helpers for GameObject and Transform hierarchies: destroying children, setting one
 * layer on a whole subtree, fetching or adding a component, toggling active state, testing
 * ancestry and mirroring x scale. The layer setters recurse depth-first through every descendant
 * Transform, and the GameObject overloads forward to the Transform ones.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Framework.Runtime
{
    public static class GameObjectExtension
    {
        public static void DestroyChildren(this GameObject gameObject)
        {
            // The count is read once, and Object.Destroy only takes effect after the current
            // Update loop, so the children stay in place and GetChild(_i) still indexes the
            // original list while looping.
            var _childCount = gameObject.transform.childCount;
            for (var _i = 0; _i < _childCount; _i++)
            {
                UnityEngine.Object.Destroy(gameObject.transform.GetChild(_i).gameObject);
            }
        }

        public static void SetLayerRecursively(this GameObject gameObject, in int layer) => SetLayerRecursively(gameObject.transform, in layer);
        public static void SetLayerRecursively(this GameObject gameObject, in LayerMask layer) => SetLayerRecursively(gameObject.transform, in layer);

        public static void SetLayerRecursively(this Transform transform, in int layer)
        {
            // This node is set before the recursion, so the whole subtree, root included, ends on
            // the same layer.
            transform.gameObject.layer = layer;
            var _childCount = transform.childCount;
            for (var _i = 0; _i < _childCount; _i++)
            {
                SetLayerRecursively(transform.GetChild(_i), in layer);
            }
        }

        public static void SetLayerRecursively(this Transform transform, in LayerMask layer)
        {
            // The mask holds one bit per layer, so the layer index is the bit's position.
            transform.gameObject.layer = (int)Mathf.Log((uint)layer.value, 2);
            var _childCount = transform.childCount;
            for (var _i = 0; _i < _childCount; _i++)
            {
                SetLayerRecursively(transform.GetChild(_i), in layer);
            }
        }

        public static T GetOrAddComponent<T>(this GameObject gameObject) where T : Component
        {
            T _component = gameObject.GetComponent<T>();
            // Unity's overloaded null also counts a destroyed component as missing.
            if (_component == null)
            {
                _component = gameObject.AddComponent<T>();
            }

            return _component;
        }

        public static void ToggleActive(this GameObject gameObject)
        {
            gameObject.SetActive(!gameObject.activeSelf);
        }

        public static bool IsDescendantOf(this GameObject gameObject, GameObject ancestor)
        {
            // The walk starts at the object itself, so an object counts as its own descendant; the
            // root's null parent ends the walk with false.
            for (var _transform = gameObject.transform; _transform != null; _transform = _transform.parent)
            {
                if (_transform.gameObject == ancestor) return true;
            }

            return false;
        }

        /// <summary>
        /// Flips the X Scale of the transform
        /// </summary>
        public static void FlipScaletoNegative(this Transform transform)
        {
            // Only x is negated, so an x that is already negative becomes positive, and two calls
            // restore the original scale.
            transform.localScale = new Vector3(-1 * transform.localScale.x, transform.localScale.y, transform.localScale.z);
        }
    }
}
