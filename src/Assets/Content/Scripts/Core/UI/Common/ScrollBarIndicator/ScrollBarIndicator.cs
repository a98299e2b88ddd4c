/*
 * Keeps one mark per page, cloned from a template under a parent. Each Initialize destroys the
 * previous marks before creating new ones.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Content.Scripts.Core.UI.Common.ScrollBarIndicator
{
    /// <summary>
    /// One mark a page of a paged scroll view.
    /// </summary>
    public class ScrollBarIndicator : MonoBehaviour
    {
        [SerializeField] private Transform _markTemplate;
        [SerializeField] private Transform _marksParent;

        private readonly List<Transform> _marks = new List<Transform>();

        public void Initialize(int pagesCount)
        {
            // Clearing first lets Initialize run again with a different page count without leaving
            // old marks behind. A count of zero leaves no marks.
            Deactivate();
            for (var i = 0; i < pagesCount; i++)
                _marks.Add(ObjectCreator<Transform>.CreateObjectWithComponent(_markTemplate, _marksParent));
        }

        public void Deactivate()
        {
            _marks.ForEach(v => Destroy(v.gameObject));
            _marks.Clear();
        }
    }
}
