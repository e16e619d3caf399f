/*
 * An on-screen virtual stick. Pointer down and drag turn the touch point inside the background
 * image into a vector no longer than 1 and move the knob to match. Pointer up zeroes both.
 * PointerId holds the id of the touch that last moved the stick, or -1 once it is released.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Joystick : MonoBehaviour, IDragHandler, IPointerDownHandler, IPointerUpHandler
{
    [SerializeField]
    private Image bgImg;
    [SerializeField]
    private Image knobImg;
    private Vector2 inputVector;

    private int pointerId = -1;

    public Vector2 Input
    {
        get
        {
            return inputVector;
        }
    }
    public int PointerId
    {
        get
        {
            return pointerId;
        }
    }

    public virtual void OnPointerDown(PointerEventData eventData)
    {
        OnDrag(eventData);
    }
    public virtual void OnDrag(PointerEventData eventData)
    {
        Vector2 pos;
        if(RectTransformUtility.ScreenPointToLocalPointInRectangle(bgImg.rectTransform,
            eventData.position, eventData.pressEventCamera, out pos))
        {
            // Dividing by the size gives the point as a fraction of the background. Doubling it
            // below spans about -1 to 1 edge to edge for a centred pivot, e.g. 50 px right on a
            // 200 px background gives 0.25, then 0.5. Longer vectors are normalised, so diagonals
            // stay inside the unit circle.
            pos.x /= bgImg.rectTransform.sizeDelta.x;
            pos.y /= bgImg.rectTransform.sizeDelta.y;

            inputVector = new Vector2(pos.x * 2, pos.y * 2);
            inputVector = (inputVector.magnitude > 1f) ? inputVector.normalized : inputVector;

            // The knob moves at most 1/2.5 of the background size from the centre, e.g. 80 px on a
            // 200 px background.
            knobImg.rectTransform.anchoredPosition = new Vector2(inputVector.x * (bgImg.rectTransform.sizeDelta.x / 2.5f),
                                                                 inputVector.y * (bgImg.rectTransform.sizeDelta.y / 2.5f));

            pointerId = eventData.pointerId;
        }
    }

    public virtual void OnPointerUp(PointerEventData eventData)
    {
        inputVector = Vector2.zero;
        knobImg.rectTransform.anchoredPosition = Vector2.zero;

        pointerId = -1;
    }
}
