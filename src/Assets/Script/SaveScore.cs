using UnityEngine;


public class SaveScore : MonoBehaviour {

    
    // Use this for initialization
    void Start()
    {
    }

    void Update()
    {
        
    }

    
}
