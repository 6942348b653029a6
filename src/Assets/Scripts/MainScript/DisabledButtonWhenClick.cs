using UnityEngine;

public class DisabledButtonWhenClick : MonoBehaviour
{
public  GameObject myButton;
    // Start is called before the first frame update
    void Start()
    {
      
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
