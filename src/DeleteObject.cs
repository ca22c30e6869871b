using UnityEngine;

public class DeleteObject : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }
    // Update is called once per frame
    void Update()
    {

    }
    public void OnClick()
    {
        // This removes the whole object carrying the script, at the end of the frame.
        Object.Destroy(gameObject);
    }
}
