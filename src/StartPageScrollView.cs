/*
 * Sets up the scroll view with two horizontal pages, at 0 and 1, and no vertical pages.
 */
using UnityEngine;
using System.Collections.Generic;
using EvriDor.Managers;

public class StartPageScrollView : ScrollViewManager
{
    public override void SetPageInfo()
    {
        pageListHori = new List<float> { 0, 1 };
        pageListVert = null;
        isHor = true;
    }
}
