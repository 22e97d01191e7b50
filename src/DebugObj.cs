using UnityEngine;

public class DebugObj : MonoBehaviour {
    void Awake()
    {
#if !UNITY_EDITOR
        gameObject.SetActive( false );
#endif
    }

	void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
	}
}
