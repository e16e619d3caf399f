using UnityEngine;

public class RemoveEnemies : MonoBehaviour {

	// Use this for initialization
    void Awake()
    {
        // Removes the first enemiesnum children, e.g. 3 removes children 0, 1 and 2. Destroy is
        // deferred to the end of the frame, so indices do not shift inside the loop. A count above
        // the number of children makes GetChild throw.
        if (UnityCallSDK.enemiesnum != 0)
        {
            for (int i = 0; i < UnityCallSDK.enemiesnum; i++)
            {
                Destroy(transform.GetChild(i).gameObject);
            }
        }
    }
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
