/*
 * Controls the rating popup spawned by RateManager. Initialize wires its two buttons to
 * RateManager's handlers, and Show and Hide play the in and out animations while keeping
 * RateManager.IsRatePopupVisible in step.
 */
using UnityEngine;
using UnityEngine.UI;

public class RateUsHandler : MonoBehaviour
{
    [SerializeField]
    Button yesBtn, laterBtn;

    static RateUsHandler instance = null;

    RateUsHandler() { }

    public static RateUsHandler Instance { get { return instance; } }

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
    }

    public void Initialize()
    {
        Debug.Log("Initializing...");
        yesBtn.onClick.AddListener(() => RateManager.Instance.RatePopupYesBtn_OnClick());
        laterBtn.onClick.AddListener(() => RateManager.Instance.RatePopupLaterBtn_OnClick());
    }

    public void Show()
    {
        RateManager.Instance.IsRatePopupVisible = true;
        GetComponent<Animator>().Play("RatePopupIn");
    }

    public void Hide()
    {
        RateManager.Instance.IsRatePopupVisible = false;
        GetComponent<Animator>().Play("RatePopupOut");
    }

    public void RateUsOut_Ended()
    {
        // Destroys the whole spawned canvas from its root, so each later popup is a new instance
        // from the prefab.
        Destroy(transform.root.gameObject);
    }
}
