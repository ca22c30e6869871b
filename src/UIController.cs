/*
 * Shows the チュートリアル sprite on the scene object named Image when the component starts, and hides
 * that object the first frame the left mouse button goes down.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIController : MonoBehaviour {

    public static Sprite sprite;
    public static GameObject msgImage;
    // Use this for initialization
    void Start () {
        sprite = Resources.Load<Sprite>("チュートリアル");
        msgImage = GameObject.Find("Image");
        msgImage.GetComponent<Image>().sprite = sprite;
    }

    // Update is called once per frame
    void Update () {
	    if (Input.GetMouseButtonDown(0))
        {
            msgImage.SetActive(false);
        }
	}

    public static void DispUI()
    {
    }
}
