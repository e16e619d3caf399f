/*
 * Turns pointer events from four on-screen buttons into flags that other scripts poll. Each
 * ButtonN_OnPinterDown sets that button's Pressed and Held flags and starts a coroutine that
 * clears Pressed at the end of the frame. Pressed therefore reads true only for about the frame of
 * the press. Held stays true until the matching ButtonN_OnPointerUp clears it. Readers use the
 * get-only properties, and EnableButton shows or hides a button by its child position.
 */
using System.Collections;
using UnityEngine;

public class ButtonPad : MonoBehaviour
{
    bool button1Pressed;
    bool button1Held;

    bool button2Pressed;
    bool button2Held;

    bool button3Pressed;
    bool button3Held;

    bool button4Pressed;
    bool button4Held;

    public bool Button1Pressed
    {
        get
        {
            return button1Pressed;
        }
    }

    public bool Button1Held
    {
        get
        {
            return button1Held;
        }
    }

    public bool Button2Pressed
    {
        get
        {
            return button2Pressed;
        }
    }

    public bool Button2Held
    {
        get
        {
            return button2Held;
        }
    }

    public bool Button3Pressed
    {
        get
        {
            return button3Pressed;
        }
    }

    public bool Button3Held
    {
        get
        {
            return button3Held;
        }
    }

    public bool Button4Pressed
    {
        get
        {
            return button4Pressed;
        }
    }

    public bool Button4Held
    {
        get
        {
            return button4Held;
        }
    }

    /// <summary>
    /// Pressed is not cleared here but by ResetButton1 after the frame ends, so a script that polls
    /// after this event in the same frame still sees the press.
    /// </summary>
    public void Button1_OnPinterDown()
    {
        button1Pressed = true;
        button1Held = true;

        StartCoroutine(ResetButton1());
    }

    public void Button1_OnPointerUp()
    {
        button1Held = false;
    }

    public void Button2_OnPinterDown()
    {
        button2Pressed = true;
        button2Held = true;

        StartCoroutine(ResetButton2());
    }

    public void Button2_OnPointerUp()
    {
        button2Held = false;
    }

    public void Button3_OnPinterDown()
    {
        button3Pressed = true;
        button3Held = true;

        StartCoroutine(ResetButton3());
    }

    public void Button3_OnPointerUp()
    {
        button3Held = false;
    }

    public void Button4_OnPinterDown()
    {
        button4Pressed = true;
        button4Held = true;

        StartCoroutine(ResetButton4());
    }

    public void Button4_OnPointerUp()
    {
        button4Held = false;
    }

    /// <summary>
    /// btnNumber is 1-based: button 1 maps to child index 0, so the pad's children must be ordered
    /// to match the button numbers.
    /// </summary>
    public void EnableButton(int btnNumber, bool enable)
    {
        transform.GetChild(btnNumber - 1).gameObject.SetActive(enable);
    }

    /// <summary>
    /// WaitForEndOfFrame resumes after the frame has rendered, which gives all code running later
    /// in that frame the chance to read Pressed as true.
    /// </summary>
    IEnumerator ResetButton1()
    {
        yield return new WaitForEndOfFrame();

        button1Pressed = false;
    }

    IEnumerator ResetButton2()
    {
        yield return new WaitForEndOfFrame();

        button2Pressed = false;
    }

    IEnumerator ResetButton3()
    {
        yield return new WaitForEndOfFrame();

        button3Pressed = false;
    }

    IEnumerator ResetButton4()
    {
        yield return new WaitForEndOfFrame();

        button4Pressed = false;
    }
}
