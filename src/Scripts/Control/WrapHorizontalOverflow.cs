/*
 * Lays out a container's children left to right in fixed-height rows, anchored top-left, and wraps
 * to a new row when the next child would pass the container's width. It resizes the container to
 * fit and reruns every frame, in the editor too.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class WrapHorizontalOverflow : MonoBehaviour {

	private RectTransform rectTransform = null;
    public float contHeight = 27f;

	// Use this for initialization
	void Start ()
	{
		rectTransform = this.GetComponent<RectTransform>();
	}

	// Update is called once per frame
	void Update ()
	{
		if(rectTransform == null) return;
		for(int i = 0; i < rectTransform.childCount; i++) {
			var itemRectTransform = rectTransform.GetChild(i).GetComponent<RectTransform>();

            var anchVector = new Vector2(0, 1);

            itemRectTransform.anchorMin = anchVector;
            itemRectTransform.anchorMax = anchVector;
            itemRectTransform.pivot = anchVector;

            var s = itemRectTransform.sizeDelta; // fix height issue
            s.y = contHeight;
            itemRectTransform.sizeDelta = s;

            if (i > 0)
            {
                var prevRect = rectTransform.GetChild(i - 1).GetComponent<RectTransform>();
                var pos = new Vector2(prevRect.anchoredPosition.x + prevRect.rect.width, prevRect.anchoredPosition.y);
                // With width 100, a previous child at x 60 and width 30, and an item 20 wide, 90 +
                // 20 > 100, so the item starts a new row at x 0, y -27.
                if (pos.x + itemRectTransform.rect.width > rectTransform.rect.width)
                {
                    pos.x = 0;
                    pos.y = prevRect.anchoredPosition.y + -contHeight;
                }

                itemRectTransform.anchoredPosition = pos;
                // The height is the row depth plus one row, so y -27 gives 54.
                rectTransform.sizeDelta = new Vector2(rectTransform.sizeDelta.x, -pos.y + contHeight);
            }
            else
            {
                itemRectTransform.anchoredPosition = Vector2.zero;
                rectTransform.sizeDelta = new Vector2(rectTransform.sizeDelta.x, contHeight);
            }
		}
	}
}
