using UnityEngine;

namespace Assets.Content.Scripts.Core.UI.Common
{
    public static class ObjectCreator<T> where T : Component
    {
        /// <summary>
        /// An active copy of the template under the parent.
        /// </summary>
        public static T CreateObjectWithComponent(T template, Transform parent)
        {
            var result = Object.Instantiate(template, parent);
            result.gameObject.SetActive(true);
            return result;
        }
    }
}
