using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace EvriDor.Managers
{
    /// <summary>
    /// Pages a ScrollRect: when a drag ends, the view rests on the page nearest to where it was let go.
    /// </summary>
    public abstract class ScrollViewManager : MonoBehaviour, IEndDragHandler
    {
        protected List<float> pageListHori;
        protected List<float> pageListVert;
        protected bool isHor;
        private ScrollRect scrollRect;

        /// <summary>
        /// Sets the pages' normalized positions and which axis is paged.
        /// </summary>
        public abstract void SetPageInfo();

        void Start()
        {
            scrollRect = GetComponent<ScrollRect>();
            SetPageInfo();
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            if (isHor)
            {
                scrollRect.horizontalNormalizedPosition = NearestPage(pageListHori, scrollRect.horizontalNormalizedPosition);
            }
            else
            {
                scrollRect.verticalNormalizedPosition = NearestPage(pageListVert, scrollRect.verticalNormalizedPosition);
            }
        }

        float NearestPage(List<float> pages, float position)
        {
            float nearest = pages[0];
            foreach (float page in pages)
            {
                if (Math.Abs(page - position) < Math.Abs(nearest - position))
                {
                    nearest = page;
                }
            }
            return nearest;
        }
    }
}
