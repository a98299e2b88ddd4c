using UnityEngine;

namespace Assets.Content.Scripts.System
{
    public static class DataManagingUtility<T> where T : Object
    {
        /// <summary>
        /// The resource at the path, or null when there is none.
        /// </summary>
        public static TData LoadDataFromResources<TData>(string path) where TData : Object
        {
            return Resources.Load<TData>(path);
        }
    }
}
