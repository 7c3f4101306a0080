using UnityEngine;

/// <summary>
/// Has empty Start and Update methods and adds no behaviour.
/// </summary>
public class TestScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
