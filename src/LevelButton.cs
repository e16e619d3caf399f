/*
 * Locks or unlocks one level-select button from a saved completion flag when it starts.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelButton : MonoBehaviour 
{
	public int num;
	public Text number;
	public Image locked;

	// Use this for initialization
	void Start () 
	{
		// Level 1 is always open; any other level opens once PlayerPrefs "complete"+num is
		// nonzero, and GetInt returns 0 when the key is unset.
		if(num!= 1 && PlayerPrefs.GetInt("complete"+num) == 0)
		{
			GetComponent<Button>().interactable = false;
			locked.gameObject.SetActive(true);
			number.gameObject.SetActive(false);
		}
		else
		{
			GetComponent<Button>().interactable = true;
			locked.gameObject.SetActive(false);
			number.gameObject.SetActive(true);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
