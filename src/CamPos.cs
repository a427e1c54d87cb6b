using UnityEngine;

public class CamPos : MonoBehaviour
{

    public Transform cameraPos; //target to follow

    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Copies the target position every frame, including z, with no smoothing.
        transform.position = cameraPos.position;
    }
}
